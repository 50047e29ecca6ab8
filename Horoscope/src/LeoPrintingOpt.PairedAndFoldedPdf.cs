/*
 * Turns a prepared PDF into printable book sheets and works out the grid geometry and page order
 * behind them. ComputeFrontLayout and ComputeBackLayout read the H and V entries in anfy with the
 * binding or back margins and store cell offsets and one cell's size in anga, angc and angd or in
 * angb, ange and angf. BuildPageOrder and FillPageList map page numbers onto grid cells in angg.
 * PrintBook and SaveBook take the file from printPreview, cut it to the range in aniw, then
 * rebuild it page by page with PDFsharp, saving over the same path between steps because each
 * builder reads its source from disk. The paired and sequential builders call LayoutPageSlots,
 * which fills the shared angh, angi and angl arrays that they then read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Printing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrintingOpt.xaml
    /// </summary>
    public sealed partial class LeoPrintingOpt : UserControl
    {
        /// <summary>
        /// Builds the front grid from the anfy fold entries: each entry is split on commas, field 1
        /// says H or V and field 2 holds its gap. n entries of one kind give 2^n cells that way
        /// with 2^n - 1 gaps between them. anga[0] and anga[1] get one "row,column" offset string
        /// per cell, the second with the left and top margins swapped, and angc and angd get one
        /// cell's height and width.
        /// </summary>
        void ComputeFrontLayout()
        {
            // Index 0 of bindingPageSize pairs with the V entries and rows below, index 1 with the
            // H entries and columns.
            double PageWidth = Convert.ToDouble(bindingPageSize[0]);
            double PageRigth = Convert.ToDouble(bindingPageSize[1]);
            double GridMarginLft = Convert.ToDouble(bindingMargins[0]);
            double GridMarginTop = Convert.ToDouble(bindingMargins[1]);
            double GridMarginRgt = Convert.ToDouble(bindingMargins[2]);
            double GridMarginBtom = Convert.ToDouble(bindingMargins[3]);

            // The first pass only counts H and V entries so the value arrays can be sized. Entries
            // with any other field 1 are ignored, and an entry with no comma fails when field 1 is
            // read.
            int _Hgetcount = 0, _Vgetcount = 0;
            double height_dpurectgl = 0;
            double width_dpurectgl = 0;

            for (int i = 0; i < anfy.Length; i++)
            {

                string[] heightL_Curence = anfy[i].ToString().Split(',');

                if (heightL_Curence[1].ToString() == "H")
                {
                    _Hgetcount = _Hgetcount + 1;
                }

                else if (heightL_Curence[1].ToString() == "V")
                {
                    _Vgetcount = _Vgetcount + 1;
                }
            }
            double[] _hdata = new double[_Hgetcount];
            double[] _hdata1 = new double[_Vgetcount];

            _Hgetcount = 0; _Vgetcount = 0;

            // The second pass fills the arrays in the order the entries appear in anfy, so the
            // first H entry lands in _hdata[0] and the first V entry in _hdata1[0].
            for (int i = 0; i < anfy.Length; i++)
            {

                string[] heightL_Curence = anfy[i].ToString().Split(',');

                if (heightL_Curence[1].ToString() == "H")
                {
                    _hdata[_Hgetcount] = Convert.ToDouble(heightL_Curence[2]); ;
                    _Hgetcount = _Hgetcount + 1;
                }

                else if (heightL_Curence[1].ToString() == "V")
                {
                    _hdata1[_Vgetcount] = Convert.ToDouble(heightL_Curence[2]); ;
                    _Vgetcount = _Vgetcount + 1;
                }
            }
            // The gap sequences follow a repeated fold: the first entry goes in the middle, the
            // second between each half, the third between each quarter. Example: H values 10 and 4
            // give widths 4, 10, 4 between four columns. Only counts of one to three build a
            // sequence.
            double[] _gettedValue_Width = null;
            double[] _gettedValue_Heighth = null;
            if (_Hgetcount == 1)
            {
                _gettedValue_Width = new double[1];
                _gettedValue_Width[0] = _hdata[0];
            }
            else if (_Hgetcount == 2)
            {
                _gettedValue_Width = new double[3];
                _gettedValue_Width[0] = _hdata[1];
                _gettedValue_Width[1] = _hdata[0];
                _gettedValue_Width[2] = _hdata[1];

            }
            else if (_Hgetcount == 3)
            {
                _gettedValue_Width = new double[7];
                _gettedValue_Width[0] = _hdata[2];
                _gettedValue_Width[1] = _hdata[1];
                _gettedValue_Width[2] = _hdata[2];
                _gettedValue_Width[3] = _hdata[0];
                _gettedValue_Width[4] = _hdata[2];
                _gettedValue_Width[5] = _hdata[1];
                _gettedValue_Width[6] = _hdata[2];
            }

            if (_Vgetcount == 1)
            {
                _gettedValue_Heighth = new double[1];
                _gettedValue_Heighth[0] = _hdata1[0];
            }
            else if (_Vgetcount == 2)
            {
                _gettedValue_Heighth = new double[3];
                _gettedValue_Heighth[0] = _hdata1[1];
                _gettedValue_Heighth[1] = _hdata1[0];
                _gettedValue_Heighth[2] = _hdata1[1];
            }
            else if (_Vgetcount == 3)
            {
                _gettedValue_Heighth = new double[7];
                _gettedValue_Heighth[0] = _hdata1[2];
                _gettedValue_Heighth[1] = _hdata1[1];
                _gettedValue_Heighth[2] = _hdata1[2];
                _gettedValue_Heighth[3] = _hdata1[0];
                _gettedValue_Heighth[4] = _hdata1[2];
                _gettedValue_Heighth[5] = _hdata1[1];
                _gettedValue_Heighth[6] = _hdata1[2];
            }

            // No entries of a kind gives one row or column, and the gap loops below then never
            // read the null sequence.
            int gettedRowCount = (int)Math.Pow(2, (double)_Vgetcount);
            int gettedColumnCount = (int)Math.Pow(2, (double)_Hgetcount);
            double _tep = 0;

            // Pass 0 fills anga[0] with the margins as read; pass 1 swaps left and top first. The
            // swap is still in place after the loop, which leaves the cell size unchanged because
            // only the sum of the two is used there.
            for (int cellCount = 0; cellCount < 2; cellCount++)
            {
                anga[cellCount] = new string[gettedRowCount][];
                if (cellCount == 1)
                {
                    _tep = GridMarginLft;
                    GridMarginLft = GridMarginTop;
                    GridMarginTop = _tep;
                }

                for (int g = 0; g < gettedRowCount; g++)
                {
                    // Row offsets start at the left margin and add each gap before the row.
                    // Example: V values 10 and 5 give gaps 5, 10, 5 and offsets m, m + 5, m + 15,
                    // m + 20 for a left margin m.
                    if (g == 0)
                    {
                        height_dpurectgl = Convert.ToDouble(GridMarginLft);
                    }

                    else if (g > 0)
                    {
                        height_dpurectgl = Convert.ToDouble(height_dpurectgl + _gettedValue_Heighth[g - 1]);
                    }

                    anga[cellCount][g] = new string[gettedColumnCount];

                    for (int h = 0; h < gettedColumnCount; h++)
                    {
                        // Column offsets restart at the right margin on every row and add each gap
                        // before the column.
                        if (h == 0)
                        {
                            width_dpurectgl = GridMarginRgt;
                        }

                        else if (h > 0)
                        {
                            width_dpurectgl = Convert.ToDouble(width_dpurectgl + _gettedValue_Width[h - 1]);
                        }
                        anga[cellCount][g][h] = height_dpurectgl + "," + width_dpurectgl;
                    }
                }
            }
            // The sums stay 0 when a kind has no entries, so the whole span between the margins
            // goes to the cells.
            double _remainderH = 0;
            double _remainderV = 0;
            if (_gettedValue_Width != null)
            {
                _remainderH = _gettedValue_Width.Sum();
            }
            if (_gettedValue_Heighth != null)
            {
                _remainderV = _gettedValue_Heighth.Sum();
            }
            // One cell's size is the span left after both margins and all gaps, shared evenly.
            // Example: PageWidth 300, margins 10 and 10 and gaps 5, 10, 5 over four rows give (300
            // - 10 - 10 - 20) / 4 = 65.
            height_dpurectgl = (PageWidth - GridMarginLft - GridMarginTop - _remainderV) / gettedRowCount;
            width_dpurectgl = (PageRigth - GridMarginRgt - GridMarginBtom - _remainderH) / gettedColumnCount;

            angc = height_dpurectgl;
            angd = width_dpurectgl;
        }
        /// <summary>
        /// Same computation as ComputeFrontLayout but with backMargins and the gap in field 3 of
        /// each anfy entry, writing angb, ange and angf.
        /// </summary>
        void ComputeBackLayout()
        {
            double PageWidth = Convert.ToDouble(bindingPageSize[0]);
            double PageRigth = Convert.ToDouble(bindingPageSize[1]);
            double GridMarginLft = Convert.ToDouble(backMargins[0]);
            double GridMarginTop = Convert.ToDouble(backMargins[1]);
            double GridMarginRgt = Convert.ToDouble(backMargins[2]);
            double GridMarginBtom = Convert.ToDouble(backMargins[3]);

            int _Hgetcount = 0, _Vgetcount = 0;
            double height_dpurectgl = 0;
            double width_dpurectgl = 0;

            for (int i = 0; i < anfy.Length; i++)
            {

                string[] heightL_Curence = anfy[i].ToString().Split(',');

                if (heightL_Curence[1].ToString() == "H")
                {
                    _Hgetcount = _Hgetcount + 1;
                }

                else if (heightL_Curence[1].ToString() == "V")
                {
                    _Vgetcount = _Vgetcount + 1;
                }
            }
            double[] _hdata = new double[_Hgetcount];
            double[] _hdata1 = new double[_Vgetcount];

            _Hgetcount = 0; _Vgetcount = 0;

            for (int i = 0; i < anfy.Length; i++)
            {

                string[] heightL_Curence = anfy[i].ToString().Split(',');

                if (heightL_Curence[1].ToString() == "H")
                {
                    // Field 3 is optional here, so an entry without a back gap still adds a row or
                    // column, with a gap of 0.
                    if (heightL_Curence.Length > 3)
                        _hdata[_Hgetcount] = Convert.ToDouble(heightL_Curence[3]);
                    else
                        _hdata[_Hgetcount] = 0;
                    _Hgetcount = _Hgetcount + 1;
                }

                else if (heightL_Curence[1].ToString() == "V")
                {
                    if (heightL_Curence.Length > 3)
                        _hdata1[_Vgetcount] = Convert.ToDouble(heightL_Curence[3]);
                    else
                        _hdata1[_Vgetcount] = 0;
                    _Vgetcount = _Vgetcount + 1;
                }
            }
            double[] _gettedValue_Width = null;
            double[] _gettedValue_Heighth = null;
            if (_Hgetcount == 1)
            {
                _gettedValue_Width = new double[1];
                _gettedValue_Width[0] = _hdata[0];
            }
            else if (_Hgetcount == 2)
            {
                _gettedValue_Width = new double[3];
                _gettedValue_Width[0] = _hdata[1];
                _gettedValue_Width[1] = _hdata[0];
                _gettedValue_Width[2] = _hdata[1];
            }
            else if (_Hgetcount == 3)
            {
                _gettedValue_Width = new double[7];
                _gettedValue_Width[0] = _hdata[2];
                _gettedValue_Width[1] = _hdata[1];
                _gettedValue_Width[2] = _hdata[2];
                _gettedValue_Width[3] = _hdata[0];
                _gettedValue_Width[4] = _hdata[2];
                _gettedValue_Width[5] = _hdata[1];
                _gettedValue_Width[6] = _hdata[2];
            }

            if (_Vgetcount == 1)
            {
                _gettedValue_Heighth = new double[1];
                _gettedValue_Heighth[0] = _hdata1[0];
            }
            else if (_Vgetcount == 2)
            {
                _gettedValue_Heighth = new double[3];
                _gettedValue_Heighth[0] = _hdata1[1];
                _gettedValue_Heighth[1] = _hdata1[0];
                _gettedValue_Heighth[2] = _hdata1[1];
            }
            else if (_Vgetcount == 3)
            {
                _gettedValue_Heighth = new double[7];
                _gettedValue_Heighth[0] = _hdata1[2];
                _gettedValue_Heighth[1] = _hdata1[1];
                _gettedValue_Heighth[2] = _hdata1[2];
                _gettedValue_Heighth[3] = _hdata1[0];
                _gettedValue_Heighth[4] = _hdata1[2];
                _gettedValue_Heighth[5] = _hdata1[1];
                _gettedValue_Heighth[6] = _hdata1[2];
            }

            // The counts come from the same anfy entries as on the front, so front and back grids
            // always have the same number of rows and columns.
            int gettedRowCount = (int)Math.Pow(2, (double)_Vgetcount);
            int gettedColumnCount = (int)Math.Pow(2, (double)_Hgetcount);
            double _tep = 0;

            for (int cellCount = 0; cellCount < 2; cellCount++)
            {
                angb[cellCount] = new string[gettedRowCount][];
                if (cellCount == 1)
                {
                    _tep = GridMarginLft;
                    GridMarginLft = GridMarginTop;
                    GridMarginTop = _tep;
                }

                for (int g = 0; g < gettedRowCount; g++)
                {
                    if (g == 0)
                    {
                        height_dpurectgl = Convert.ToDouble(GridMarginLft);
                    }

                    else if (g > 0)
                    {
                        height_dpurectgl = Convert.ToDouble(height_dpurectgl + _gettedValue_Heighth[g - 1]);
                    }

                    angb[cellCount][g] = new string[gettedColumnCount];

                    for (int h = 0; h < gettedColumnCount; h++)
                    {
                        if (h == 0)
                        {
                            width_dpurectgl = GridMarginRgt;
                        }

                        else if (h > 0)
                        {
                            width_dpurectgl = Convert.ToDouble(width_dpurectgl + _gettedValue_Width[h - 1]);
                        }
                        angb[cellCount][g][h] = height_dpurectgl + "," + width_dpurectgl;
                    }
                }
            }
            double _remainderH = 0;
            double _remainderV = 0;
            if (_gettedValue_Width != null)
            {
                _remainderH = _gettedValue_Width.Sum();
            }
            if (_gettedValue_Heighth != null)
            {
                _remainderV = _gettedValue_Heighth.Sum();
            }
            // Same even split as the front, using the back margins and the back gap sums.
            height_dpurectgl = (PageWidth - GridMarginLft - GridMarginTop - _remainderV) / gettedRowCount;
            width_dpurectgl = (PageRigth - GridMarginRgt - GridMarginBtom - _remainderH) / gettedColumnCount;

            ange = height_dpurectgl;
            angf = width_dpurectgl;
        }
        /// <summary>
        /// Splits var pages into plies of anfk * sheetCount * 2 pages. A partial last ply gets only as
        /// many columns as its leftover pages need, rounded up. When anfp is 1, anfk becomes var,
        /// so all pages go into one ply.
        /// </summary>
        void BuildPageOrder(int var)
        {
            if (anfp == 1)
            {
                anfk = var;
            }
            // A full ply holds anfk columns, each with sheetCount cells on each of two sides,
            // which is how FillPageList writes them.
            int PagesUtil = anfk * sheetCount * 2;

            // Example: var 20, anfk 2, sheetCount 2 gives PagesUtil 8, two full plies and PagesLeft 4.
            // Blanc is then 4 / 4 = 1, so PlyBlak is 1 and PlyingCount rises to 3.
            int PlyingCount = (int)(var / PagesUtil);
            int PagesLeft = Convert.ToInt32(var) - (PlyingCount * PagesUtil);

            double Blanc = (double)(PagesLeft / (double)(sheetCount * 2));

            // Truncation plus the check below rounds up: PagesLeft 5 with sheetCount 2 gives Blanc
            // 1.25 and PlyBlak 2.
            int PlyBlak = (int)Blanc;

            if (Blanc > PlyBlak)
            {
                PlyBlak = PlyBlak + 1;
            }
            // PlyBlak is 0 when the pages fill whole plies exactly, and then no partial ply is
            // added.
            if (PlyBlak > 0)
            {
                PlyingCount = PlyingCount + 1;
            }

            int Sheets1 = anfk;

            // Full plies use anfk columns; FillPageList replaces that with PlyBlak on the last ply
            // when PlyBlak is above 0.
            FillPageList(Sheets1, PlyingCount, PagesUtil, PlyBlak);
        }
        /// <summary>
        /// Writes one "page,cellfield" entry per cell into angg. Each column k writes all sheetCount
        /// left-side cells and then all sheetCount right-side cells, and every index is offset by
        /// PageWisePl * ply. angg holds 1000 entries, so Pl_Cont * Pos_Col * sheetCount * 2 must stay at
        /// or below 1000, or the writes run past the end.
        /// </summary>
        void FillPageList(int Pos_Col, int Pl_Cont, int PageWisePl, int PlBLk)
        {
            int _tem = 0;
            int vcutDiR = 0;

            // A fresh array each call, so entries from an earlier layout never remain after index
            // j.
            angg = new string[1000];

            int j = 0;

            for (int i = 0; i < Pl_Cont; i++)
            {

                // _tem shifts every page number by the pages of the plies before this one.
                // Example: PageWisePl 8 gives offsets 0, 8 and 16 for three plies.
                _tem = PageWisePl * i;

                // Pos_Col is changed only on the final ply, so every earlier ply keeps the full
                // column count.
                if (i == Pl_Cont - 1 && PlBLk > 0)
                {
                    Pos_Col = PlBLk;
                }

                for (int k = 1; k <= Pos_Col; k++)
                {
                    // Each cellEntries line needs at least five comma fields: fields 1 and 2 give
                    // the left cell and its side number, fields 3 and 4 the right cell and its
                    // side number.
                    for (int l = 0; l < Convert.ToInt32(sheetCount); l++)
                    {
                        string[] Left_data = cellEntries[l].Split(',');
                        // ComputeOffset uses the current Pos_Col, so a partial last ply numbers
                        // its back sides against its own narrower width.
                        vcutDiR = ComputeOffset(Convert.ToInt32(Left_data[2]), k, Pos_Col, sheetCount);
                        angg[j] = (vcutDiR + _tem) + "," + Left_data[1];
                        j++;
                    }

                    for (int l = 0; l < Convert.ToInt32(sheetCount); l++)
                    {
                        string[] Right_Data = cellEntries[l].Split(',');
                        vcutDiR = ComputeOffset(Convert.ToInt32(Right_Data[4]), k, Pos_Col, sheetCount);
                        angg[j] = (vcutDiR + _tem) + "," + Right_Data[3];

                        j++;
                    }
                }
            }
        }
        /// <summary>
        /// Maps a page number to a position for a stack of sheetCount sheets taken in blocks of
        /// four pages. block counts the finished blocks and blockOffset skips (sheetCount - 1) * 4
        /// numbers per block. side is 0 when CalculationHelpers.FloorRemainderFloat gives under 2
        /// for pageNo - 1 and 4, else 1, and turns the position term to count from the other end.
        /// Example with side 0: pageNo 1, position 2, sheetCount 2 gives 1 + 0 + (1 + 0) * 2 = 3.
        /// </summary>
        int ComputeMirroredIndex(int pageNo, int position, int sheetCount)
        {
            int block = (pageNo - 1) / 4;
            int blockOffset = block * (sheetCount - 1) * 4;
            int side = (int)(CalculationHelpers.FloorRemainderFloat(pageNo - 1, 4f) / 2f);
            return pageNo + blockOffset + (position - 1 + side * 2 * (sheetCount - position)) * 2;
        }
        /// <summary>
        /// Gives the page number within a ply for a cell. Sides 1 to HPagecount count forward from
        /// the first column; higher sides count back from the last column and come after all front
        /// numbers. Example: HPagecount 2 and WPageCout 2 give sides 1 to 4 the pages 1, 2, 7, 8 in
        /// column 1 and 3, 4, 5, 6 in column 2.
        /// </summary>
        int ComputeOffset(int whichSide, int vartmp, int WPageCout, int HPagecount)
        {
            int vRightPagecut;
            if (whichSide <= HPagecount)
            {
                vRightPagecut = ((vartmp) - 1) * (HPagecount) + whichSide;

            }
            else
            {
                vRightPagecut = ((WPageCout - vartmp) * (HPagecount)) + whichSide + ((HPagecount) * (WPageCout - 1));

            }
            return vRightPagecut;
        }
        /// <summary>
        /// Scales by 99.27 and rounds to two decimals by formatting with f2 and parsing the text
        /// back. Both steps use the current culture, so the decimal separator matches. Example: 2
        /// gives 198.54.
        /// </summary>
        internal static double ToPoints(double value)
        {
            return Convert.ToDouble(string.Format("{0:f2}", value * 99.27));
        }
        /// <summary>
        /// Reverses ToPoints with the same two-decimal rounding, so 198.54 gives 2 again.
        /// </summary>
        internal static double FromPoints(double value)
        {
            return Convert.ToDouble(string.Format("{0:f2}", value / 99.27));
        }
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
        }
        private void OnPrintClicked(object sender, RoutedEventArgs e)
        {
            PrintBook();
        }
        /// <summary>
        /// Fills angh with the content of each slot and angl with the slots in output order. A slot
        /// holds one page number, a "left,right" pair, or a comma list. Page 0 marks a blank. layoutPageCount
        /// is padded up to a multiple of pagesPerSlot * sidesPerSheet, and angj and angk track it.
        /// </summary>
        void LayoutPageSlots()
        {
            int pagesPerSlot = 0;
            int sidesPerSheet = 0;
            int pagesPerStep = 0;
            bool bothSides = false;

            // angv, hasTotalPagesOverride and angu are checked in that order, so the first one set
            // decides how many pages share a slot.
            if (angv)
            {
                pagesPerSlot = 1;
            }
            else if (hasTotalPagesOverride)
            {
                pagesPerSlot = 2;
            }
            else if (angu)
            {
                pagesPerSlot = 4;
            }
            // sidesPerSheet stays 0 when neither singleSided nor twoSided is set, and pagesPerStep
            // is then 0 and used as a divisor below, so one of the two must be set.
            if (singleSided)
            {
                sidesPerSheet = 1;
            }
            else if (twoSided)
            {
                sidesPerSheet = 2;
            }
            bothSides = angr;

            if (layoutPageCount == 0)
            {
                layoutPageCount = 8;
            }
            if (pagesPerSlot == 0)
            {
                pagesPerSlot = 1;
            }
            // pageCount keeps the real page count; pages in the padded range after it become the
            // blank 0.
            int pageCount = layoutPageCount;
            angk = layoutPageCount;
            pagesPerStep = pagesPerSlot * sidesPerSheet;
            for (int i = 0; i <= layoutPageCount; i++)
            {
                if (layoutPageCount % pagesPerStep == 0)
                {
                    break;
                }
                // Rounds up in one step. Example: layoutPageCount 10 with pagesPerStep 4 becomes 12. The loop
                // then breaks on the next check.
                layoutPageCount += pagesPerStep - layoutPageCount % pagesPerStep;
                angk = layoutPageCount;
            }
            // angj is the padded size used for angh, angi and angl; angk holds the same value.
            angj = layoutPageCount;
            angh = new object[angj];
            angl = new string[angj];

            int nextPage = 1;
            int pairStart = 0;
            // The slot count is layoutPageCount / pagesPerSlot, so each slot covers pagesPerSlot
            // pages.
            for (int slot = 0; slot <= layoutPageCount / pagesPerSlot - 1; slot++)
            {
                switch (pagesPerSlot)
                {
                    case 1:
                        // One page per slot, in order, with padded slots blank. Example: pageCount
                        // 5 padded to 6 gives 1, 2, 3, 4, 5, 0.
                        angh[slot] = slot + 1;
                        if (slot >= pageCount)
                        {
                            angh[slot] = 0;
                        }
                        break;
                    case 2:
                        if (!bothSides)
                        {
                            // Groups of four: an even slot pairs the last and first page of the
                            // group, the next odd slot the two middle pages. Example: slots 0 to 3
                            // give "4,1", "2,3", "8,5", "6,7"; slot 1 reads nextPage as 2 after
                            // slot 0, so pairStart starts at 2.
                            if (twoSided && angq)
                            {
                                if (slot % 2 == 0)
                                {
                                    int outerPage = 4 * nextPage;
                                    angh[slot] = outerPage + "," + (outerPage - 3);
                                    nextPage++;
                                }
                                else if (slot == 1)
                                {
                                    pairStart = slot * nextPage;
                                    angh[slot] = pairStart + "," + (pairStart + 1);
                                }
                                else
                                {
                                    angh[slot] = (pairStart + 4) + "," + (pairStart + 4 + 1);
                                    pairStart += 4;
                                }
                            }
                            else if (slot % 2 == 0)
                            {
                                // Plain pairs in reading order: nextPage grows by one per slot, so
                                // slot + nextPage steps by two. Example: slots 0, 1 and 2 give
                                // "1,2", "3,4" and "5,6".
                                angh[slot] = (slot + nextPage) + "," + (slot + nextPage + 1);
                                nextPage++;
                            }
                            else
                            {
                                // layoutPageCount - slot greater than pageCount means the slot lies in the
                                // padding, so its right side is left blank.
                                if (layoutPageCount - slot > pageCount)
                                {
                                    angh[slot] = (slot + 1) + ",0";
                                }
                                else
                                {
                                    angh[slot] = (slot + nextPage) + "," + (slot + nextPage + 1);
                                }
                                nextPage++;
                            }
                        }
                        else if (singleSided)
                        {
                            // Each slot pairs a blank left side with page slot + 1, and the
                            // mirrored slot from the end gets page layoutPageCount - slot with a blank right
                            // side. Example: layoutPageCount 8 gives slot 0 "0,1" and slot 7 "8,0".
                            angh[slot] = "0," + (slot + 1);
                            angh[layoutPageCount - (slot + 1)] = (layoutPageCount - slot) + ",0";
                        }
                        else if (slot % 2 == 0)
                        {
                            // On even slots a padded slot keeps its front page on the right and a
                            // blank on the left.
                            if (layoutPageCount - slot > pageCount)
                            {
                                angh[slot] = "0," + (slot + 1);
                            }
                            else
                            {
                                // Saddle pairing: the page from the back goes on the left and the
                                // page from the front on the right on even slots. Odd slots swap
                                // the order. Example: layoutPageCount 8, slot 0 gives "8,1" and slot 1 gives
                                // "2,7".
                                angh[slot] = (layoutPageCount - slot) + "," + (slot + 1);
                            }
                        }
                        else
                        {
                            if (layoutPageCount - slot > pageCount)
                            {
                                angh[slot] = (slot + 1) + ",0";
                            }
                            else
                            {
                                angh[slot] = (slot + 1) + "," + (layoutPageCount - slot);
                            }
                        }
                        break;
                    case 4:
                        {
                            int page = nextPage;
                            // Each slot takes four consecutive pages starting at nextPage. Pages
                            // past pageCount are written as 0.
                            for (; page < nextPage + 4; page++)
                            {
                                if (page > pageCount)
                                {
                                    // The first page of a slot is stored as a number and later
                                    // ones are appended as text, so a slot ends as "a,b,c,d".
                                    // Example: pageCount 6 gives slot 1 the value "5,6,0,0".
                                    if (angh[slot] == null)
                                    {
                                        angh[slot] = "0";
                                    }
                                    else
                                    {
                                        angh[slot] = angh[slot] + ",0";
                                    }
                                }
                                else if (angh[slot] == null)
                                {
                                    angh[slot] = page;
                                }
                                else
                                {
                                    angh[slot] = angh[slot] + "," + page;
                                }
                            }
                            // nextPage moves past the four pages just used, ready for the next
                            // slot.
                            nextPage = page;
                        }
                        break;
                }
            }

            angm = layoutPageCount / pagesPerSlot;
            int fromEnd = 0;
            // angi gives, for each output position, the 1-based slot to take from angh; any
            // position left null ends the copy below.
            angi = new object[angj];
            for (int slot = 0; slot <= angm - 1; slot++)
            {
                // One side and not both: angz reverses the slots, angy keeps them in order.
                if (sidesPerSheet == 1 && !bothSides)
                {
                    if (angz)
                    {
                        angi[slot] = angm - slot;
                    }
                    else if (angy)
                    {
                        angi[slot] = slot + 1;
                    }
                }
                else if (sidesPerSheet == 1 && bothSides)
                {
                    if (hasTotalPagesOverride)
                    {
                        // With the override, angi covers 2 * angm positions, filling position slot
                        // and position slot + angm together. Example: angm 4 with angt and angz
                        // gives 1, 2, 3, 4, 8, 7, 6, 5.
                        if (angt && angz)
                        {
                            angi[slot] = slot + 1;
                            angi[slot + angm] = angm * 2 - slot;
                        }
                        else if (angt && angy)
                        {
                            angi[slot] = slot + 1;
                            angi[slot + angm] = angm + slot + 1;
                        }
                        else if (angs && angz)
                        {
                            angi[slot] = angm * 2 - slot;
                            angi[slot + angm] = angm - slot;
                        }
                        else if (angs && angy)
                        {
                            angi[slot] = angm * 2 - slot;
                            angi[slot + angm] = slot + 1;
                        }
                    }
                    else if (angt && angz)
                    {
                        // Without the override the slots are split into halves. Example: angm 4
                        // gives 1, 2, 4, 3 for angt with angz, 3, 4, 1, 2 for angt with angy, 3,
                        // 4, 2, 1 for angs with angz and 2, 1, 4, 3 for angs with angy. fromEnd is
                        // shared, but only one branch runs in a call.
                        if (slot < angm / 2)
                        {
                            angi[slot] = slot + 1;
                        }
                        else
                        {
                            angi[slot] = angm - fromEnd;
                            fromEnd++;
                        }
                    }
                    else if (angt && angy)
                    {
                        if (slot < angm / 2)
                        {
                            angi[slot] = angm / 2 + slot + 1;
                        }
                        else
                        {
                            angi[slot] = slot - angm / 2 + 1;
                        }
                    }
                    else if (angs && angz)
                    {
                        if (slot < angm / 2)
                        {
                            angi[slot] = angm / 2 + slot + 1;
                        }
                        else
                        {
                            angi[slot] = angm - slot;
                        }
                    }
                    else if (angs && angy)
                    {
                        if (slot < angm / 2)
                        {
                            angi[slot] = angm / 2 - slot;
                        }
                        else
                        {
                            angi[slot] = angm - fromEnd;
                            fromEnd++;
                        }
                    }
                }
                else if (sidesPerSheet == 2)
                {
                    // Two sides: slots of one parity come first and the other parity after.
                    // Example: angm 8 gives 1, 3, 5, 7, 2, 4, 6, 8 for angt with angz, 1, 3, 5, 7,
                    // 8, 6, 4, 2 for angt with angy, 7, 5, 3, 1, 2, 4, 6, 8 for angs with angz and
                    // 7, 5, 3, 1, 8, 6, 4, 2 for angs with angy.
                    if (angt && angz)
                    {
                        if (slot == 0)
                        {
                            angi[slot] = 1;
                        }
                        else if (slot < angm / 2)
                        {
                            angi[slot] = (int)angi[slot - 1] + sidesPerSheet;
                        }
                        else if (slot == angm / 2)
                        {
                            angi[slot] = 2;
                        }
                        else
                        {
                            angi[slot] = (int)angi[slot - 1] + 2;
                        }
                    }
                    else if (angt && angy)
                    {
                        if (slot == 0)
                        {
                            angi[slot] = 1;
                        }
                        else if (slot < angm / 2)
                        {
                            angi[slot] = (int)angi[slot - 1] + sidesPerSheet;
                        }
                        else if (slot == angm / 2)
                        {
                            angi[slot] = angm;
                        }
                        else
                        {
                            angi[slot] = (int)angi[slot - 1] - 2;
                        }
                    }
                    else if (angs && angz)
                    {
                        if (slot == 0)
                        {
                            angi[slot] = angm - 1;
                        }
                        else if (slot < angm / 2)
                        {
                            angi[slot] = (int)angi[slot - 1] - sidesPerSheet;
                        }
                        else if (slot == angm / 2)
                        {
                            angi[slot] = 2;
                        }
                        else
                        {
                            angi[slot] = (int)angi[slot - 1] + 2;
                        }
                    }
                    else if (angs && angy)
                    {
                        if (slot == 0)
                        {
                            angi[slot] = angm - 1;
                        }
                        else if (slot < angm / 2)
                        {
                            angi[slot] = (int)angi[slot - 1] - sidesPerSheet;
                        }
                        else if (slot == angm / 2)
                        {
                            angi[slot] = angm;
                        }
                        else
                        {
                            angi[slot] = (int)angi[slot - 1] - 2;
                        }
                    }
                }
            }

            // The ordering covers twice the slots only when the override, angr and singleSided are all
            // set, matching the doubled fill above.
            int lastSlot = hasTotalPagesOverride && angr && singleSided ? angm * 2 - 1 : angm - 1;
            for (int slot = 0; slot <= lastSlot; slot++)
            {
                // The copy stops at the first unset position, so flags that match no branch leave
                // every angl entry null.
                if (angi[slot] == null)
                {
                    return;
                }
                // angi holds 1-based slot numbers, hence the - 1 when reading angh.
                angl[slot] = angh[(int)angi[slot] - 1].ToString();
            }
        }
        /// <summary>
        /// Builds and prints the book. The preview PDF is cut to the chosen range, reshaped and
        /// saved back to one path between steps. anee, returned by LogPrintAccount, goes into the
        /// names of the front and back files.
        /// </summary>
        void PrintBook()
        {
            string pdfPath = printPreview.CreatePdfFile();
            anee = printPreview.LogPrintAccount("Print PDF Book");
            // A non-empty aniw asks for a page range; any failure while extracting it resets the
            // cursor and ends the print.
            if (aniw.Text != "")
            {
                try
                {
                    PdfDocument selected = ExtractSelectedPages(pdfPath);
                    selected.Save(pdfPath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Page rage Incorrect");
                    Mouse.OverrideCursor = null;
                    return;
                }
            }
            PdfDocument pdf1;
            // Only the override path goes through PadPagesToMultipleOfFour; the other path reopens
            // the file with OpenPdf.
            if (hasTotalPagesOverride)
            {
                pdf1 = PadPagesToMultipleOfFour(pdfPath);
            }
            else
            {
                pdf1 = OpenPdf(pdfPath);
            }
            try
            {
                // Saved before the builders run, since CreatePairedPdf and CreateSequentialPdf
                // read their source from this path with XPdfForm.FromFile.
                pdf1.Save(pdfPath);
                if (hasTotalPagesOverride)
                {
                    pdf1 = CreatePairedPdf(pdfPath);
                }
                else
                {
                    pdf1 = CreateSequentialPdf(pdfPath);
                }
                pdf1.Save(pdfPath);

                // The front and back files go in the Horoscope folder under the install folder,
                // named from anib and anee - 1.
                string sidePath = GlobalState.InstallFolder + "\\Horoscope\\" + anib.Text.Trim() + "_" + (anee - 1);
                // Manual duplex: the odd-parity pages print first, then the modal message box
                // blocks until the user confirms, and only then are the back pages extracted and
                // printed.
                if (angn && twoSided)
                {
                    pdf1 = ExtractPageParity(pdfPath, "1");
                    pdf1.Save(sidePath + "Front.pdf");
                    PrintFile(sidePath + "Front.pdf");
                    MessageBox.Show("Feed The Page In Reverse Order When Printer's Light Stop's Blinking.");
                    pdf1 = ExtractPageParity(pdfPath, "2");
                    pdf1.Save(sidePath + "Back.pdf");
                    PrintFile(sidePath + "Back.pdf");
                }
                else
                {
                    PrintFile(pdfPath);
                }
            }
            catch (Exception ex)
            {
                // Any failure in building, saving or printing is shown as its message, and the
                // cursor is still reset after.
                MessageBox.Show(ex.Message);
            }
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Same preparation as PrintBook, but the result is opened with printPreview.OpenFile
        /// instead of printed. A failed range extraction only shows the message and carries on with
        /// the file at pdfPath, and only the override path is reshaped, with CreateFoldedPdf.
        /// </summary>
        void SaveBook()
        {
            string pdfPath = printPreview.CreatePdfFile();
            if (aniw.Text != "")
            {
                try
                {
                    PdfDocument selected = ExtractSelectedPages(pdfPath);
                    selected.Save(pdfPath);
                }
                catch (Exception)
                {
                    MessageBox.Show("Page rage Incorrect");
                }
            }
            if (hasTotalPagesOverride)
            {
                PdfDocument pdf1 = PadPagesToMultipleOfFour(pdfPath);
                pdf1.Save(pdfPath);
                pdf1 = CreateFoldedPdf(pdfPath);
                pdf1.Save(pdfPath);
            }
            printPreview.OpenFile(pdfPath);
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Sets landscape and A4 on a print ticket, then prints the file through the shell.
        /// </summary>
        void PrintFile(string filePath)
        {
            PrintDialog printDialog = new PrintDialog();
            // An exception while reading or changing the ticket shows the driver message and
            // returns before anything is printed.
            try
            {
                if (printDialog.PrintTicket.PageOrientation == PageOrientation.Portrait)
                {
                    printDialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
                }
                if (printDialog.PrintTicket.PageMediaSize.PageMediaSizeName != PageMediaSizeName.ISOA4)
                {
                    printDialog.PrintTicket.PageMediaSize = new PageMediaSize(PageMediaSizeName.ISOA4);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Your Printer Drivers are not installed Properly.\r\nPlease set default settings manually-(Orientaion to Landscape and PageSize to A4) for book size printing.");
                return;
            }
            // pdfProcessInfo is created once on the instance and reused for later files, such as
            // the back file after the front.
            if (pdfProcessInfo == null)
            {
                pdfProcessInfo = new ProcessStartInfo();
            }
            // UseShellExecute must be true for the Print verb, which hands the file to the program
            // registered to print that file type.
            pdfProcessInfo.UseShellExecute = true;
            pdfProcessInfo.Verb = "Print";
            pdfProcessInfo.CreateNoWindow = true;
            pdfProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pdfProcessInfo.FileName = filePath;
            Process.Start(pdfProcessInfo);
        }
        /// <summary>
        /// Stops at the first process whose name matches exactly, so any later process with that
        /// name keeps running.
        /// </summary>
        public void KillProcessByName(string processName)
        {
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName == processName)
                {
                    process.Kill();
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    return;
                }
            }
        }
        /// <summary>
        /// Lays two pages side by side on each landscape sheet, in the order LayoutPageSlots writes
        /// to angl, with a gap of bottomBorderWidth between the halves.
        /// </summary>
        private PdfDocument CreatePairedPdf(string path)
        {
            PdfDocument pdf1 = new PdfDocument();
            pdf1.PageLayout = PdfPageLayout.SinglePage;

            XGraphics gfx2;
            XRect PwdRect;
            XPdfForm form2 = XPdfForm.FromFile(path);
            // Height and width are read from paperWidth and paperHeight here, the opposite of
            // CreateSequentialPdf, so the sheet turns to landscape.
            double pageHeight = paperWidth;
            double pageWidth = paperHeight;
            double gap = bottomBorderWidth;

            int b = form2.PageCount;
            // LayoutPageSlots reads layoutPageCount as the page count and may pad it. The loop below still
            // uses the unpadded b.
            layoutPageCount = b;
            LayoutPageSlots();

            // Sheet sheetNo reads angl entry sheetNo - 1, a "left,right" pair, so b / 2 sheets use
            // the first b / 2 entries.
            for (int sheetNo = 1; sheetNo <= b / 2; sheetNo++)
            {
                string[] pair = angl[sheetNo - 1].Split(',');
                int leftPage = Convert.ToInt32(pair[0]);
                int rightPage = Convert.ToInt32(pair[1]);

                PdfPage page1 = pdf1.AddPage();
                page1.Orientation = PdfSharp.PageOrientation.Landscape;
                page1.Width = pageWidth;
                page1.Height = pageHeight;

                double DSgWdth = page1.Width;
                double DSgHgt = page1.Height;

                gfx2 = XGraphics.FromPdfPage(page1);

                form2.PageNumber = leftPage;
                // Both halves are half the width less half the gap, so the gap sits in the middle.
                // Example: width 842 and gap 20 give boxes starting at 0 and at 431, each 411
                // wide.
                PwdRect = new XRect(0, 0, DSgWdth * 0.5 - gap / 2, DSgHgt);
                gfx2.DrawImage(form2, PwdRect);
                form2.PageNumber = rightPage;
                PwdRect = new XRect(DSgWdth * 0.5 + gap / 2, 0, DSgWdth * 0.5 - gap / 2, DSgHgt);
                gfx2.DrawImage(form2, PwdRect);
            }
            return pdf1;
        }
        /// <summary>
        /// Draws one source page on each output page at full size, in the order angl gives. Each
        /// angl entry must parse as a single page number, as it does when one page goes in each
        /// slot.
        /// </summary>
        private PdfDocument CreateSequentialPdf(string path)
        {
            PdfDocument pdf1 = new PdfDocument();
            pdf1.PageLayout = PdfPageLayout.SinglePage;

            XGraphics gfx2;
            XRect PwdRect;
            XPdfForm form2 = XPdfForm.FromFile(path);
            double pageWidth = paperWidth;
            double pageHeight = paperHeight;

            int b = form2.PageCount;
            layoutPageCount = b;
            LayoutPageSlots();

            // Only the first b positions are used, even when LayoutPageSlots padded angl.
            for (int pageNo = 1; pageNo <= b; pageNo++)
            {
                int sourcePage = Convert.ToInt32(angl[pageNo - 1]);
                PdfPage page1 = pdf1.AddPage();
                page1.Width = pageWidth;
                page1.Height = pageHeight;

                double DSgWdth = page1.Width;
                double DSgHgt = page1.Height;

                gfx2 = XGraphics.FromPdfPage(page1);

                form2.PageNumber = sourcePage;
                PwdRect = new XRect(0, 0, DSgWdth, DSgHgt);
                gfx2.DrawImage(form2, PwdRect);
            }
            return pdf1;
        }
        /// <summary>
        /// Builds landscape spreads in a fixed order without LayoutPageSlots: sheet n holds pages
        /// 2n - 2 and 2n - 1, and when b is a multiple of four the last page fills the empty left
        /// half of the first sheet. Example: b 8 gives 8 and 1, then 2 and 3, 4 and 5, 6 and 7.
        /// </summary>
        private PdfDocument CreateFoldedPdf(string path)
        {
            PdfDocument pdf1 = new PdfDocument();
            pdf1.PageLayout = PdfPageLayout.SinglePage;

            XGraphics gfx2;
            XRect PwdRect;
            XPdfForm form2 = XPdfForm.FromFile(path);
            double pageHeight = paperWidth;
            double pageWidth = paperHeight;
            double gap = bottomBorderWidth;

            int b = form2.PageCount;
            layoutPageCount = b;
            int leftPage = 0;
            int rightPage = 0;

            for (int sheetNo = 1; sheetNo <= b / 2; sheetNo++)
            {
                // Starting rightPage at -1 makes the first sheet's left page 0, which the checks
                // below treat as no page.
                if (sheetNo == 1)
                {
                    rightPage = -1;
                }
                leftPage = rightPage + 1;
                rightPage = leftPage + 1;

                PdfPage page1 = pdf1.AddPage();
                page1.Orientation = PdfSharp.PageOrientation.Landscape;
                page1.Width = pageWidth;
                page1.Height = pageHeight;

                double DSgWdth = page1.Width;
                double DSgHgt = page1.Height;

                gfx2 = XGraphics.FromPdfPage(page1);

                if (leftPage != 0)
                {
                    form2.PageNumber = leftPage;
                    PwdRect = new XRect(0, 0, DSgWdth * 0.5 - gap / 2, DSgHgt);
                    gfx2.DrawImage(form2, PwdRect);
                }
                // When b is not a multiple of four the left half of the first sheet stays blank.
                if (leftPage == 0 && b % 4 == 0)
                {
                    form2.PageNumber = b;
                    PwdRect = new XRect(0, 0, DSgWdth * 0.5 - gap / 2, DSgHgt);
                    gfx2.DrawImage(form2, PwdRect);
                }
                form2.PageNumber = rightPage;
                PwdRect = new XRect(DSgWdth * 0.5 + gap / 2, 0, DSgWdth * 0.5 - gap / 2, DSgHgt);
                gfx2.DrawImage(form2, PwdRect);
            }
            return pdf1;
        }
    }
}

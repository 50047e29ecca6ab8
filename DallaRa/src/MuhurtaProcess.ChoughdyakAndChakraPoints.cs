/*
 * Flags time spans on the MuhurtaArray timeline, splitting entries so that each span starts and
 * ends on an entry boundary. ChoughdyakNone takes its spans from five successive CalculateTransit
 * results. ChoughdyakReset takes them from database windows. The five ChakraPoints routines take
 * them from transit stream 2, using the sun degree within its sign taken modulo 9 (its slice). A
 * split inserts a copy of the entry that follows the split time at that entry's index, overwrites
 * its MuDayNum and increments the shared Cntr, so later entries shift up by one. Flags go on the
 * entries after a start boundary up to the end boundary, and the routines share the index field
 * awt and the read position of stream 2.
 */
using System;
using System.Data;
using System.Globalization;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Builds five successive times Pc1, Pc1A, Pc2, Pc3 and Pc3A, and for each of four
        /// consecutive pairs flags the entries between them with PaadVedh = PRand. A pair is
        /// flagged when the degree value at either end sits in the required position of a group
        /// equal to dType. x indexes the entry whose MuDayNum anchors the search, which begins two
        /// units earlier.
        /// </summary>
        void ChoughdyakNone(byte PRand, byte dType, byte goodOrBad, int x)
        {
            double MuDayNum = MuhurtaArray[x].MuDayNum;
            // goodOrBad scales the second CalculateTransit argument in steps of 40/3. For
            // goodOrBad = 3, HrRng = 40 and the five calls below use 40, 43.33, 46.67, 50 and
            // 53.33.
            double HrRng = Convert.ToDouble(goodOrBad) * 40 / 3;
            Panchang panchang = new Panchang();
            Astro = new Astronomy();
            // Each later call starts from the time the previous call returned, with the second
            // argument raised by 10/3 each time.
            double Pc1 = panchang.CalculateTransit(MuDayNum - 2, HrRng, 2, 1);
            double MRecord1 = Astro.CalcDegreePanchang(PRand, Pc1);
            // floor(MRecord * 3 / 10) counts steps of 10/3, and % 4 gives the position 0 to 3
            // within a group of four steps; floor(MRecord * 3 / 40) below gives the group number.
            // For MRecord1 = 45: 13.5 floors to 13, 13 % 4 = 1, and 3.375 floors to group 3.
            int retSomething = Convert.ToInt32(Math.Floor(MRecord1 * 3 / 10)) % 4;
            double Pc1A = panchang.CalculateTransit(Pc1, HrRng + (10.0 / 3), 2, 1);
            double MRecord1A = Astro.CalcDegreePanchang(PRand, Pc1A);
            int retSomething1A = Convert.ToInt32(Math.Floor(MRecord1A * 3 / 10)) % 4;
            double Pc2 = panchang.CalculateTransit(Pc1A, HrRng + (20.0 / 3), 2, 1);
            double MRecord2 = Astro.CalcDegreePanchang(PRand, Pc2);
            int retSomething2 = Convert.ToInt32(Math.Floor(MRecord2 * 3 / 10)) % 4;
            double Pc3 = panchang.CalculateTransit(Pc2, HrRng + 10, 2, 1);
            double MRecord3 = Astro.CalcDegreePanchang(PRand, Pc3);
            int retSomething3 = Convert.ToInt32(Math.Floor(MRecord3 * 3 / 10)) % 4;
            double Pc3A = panchang.CalculateTransit(Pc3, HrRng + (40.0 / 3), 2, 1);
            double MRecord3A = Astro.CalcDegreePanchang(PRand, Pc3A);
            int retSomething3A = Convert.ToInt32(Math.Floor(MRecord3A * 3 / 10)) % 4;
            DtType pcDate = new DtType();
            TmType pcTime = new TmType();
            string sb = string.Empty;
            // awt is a class field, also overwritten by ChoughdyakReset; the four blocks below
            // carry it forward, so they must run in this order.
            awt = x;
            // Position 3 at Pc1 or Pc1A flags the span Pc1 to Pc1A; the next blocks use positions
            // 2, 1 and 0 for the later pairs, and any number of them can run in one call.
            if (((retSomething == 3) && (Convert.ToByte(Math.Floor((MRecord1) * 3 / 40)) == dType)) || ((retSomething1A == 3) && (Convert.ToByte(Math.Floor((MRecord1A) * 3 / 40)) == dType)))
            {
                // Walks back while the entry lies after Pc1, then forward while it lies more than
                // 0.0002 before Pc1, leaving awt near the first entry not more than 0.0002 earlier
                // than Pc1.
                while ((MuhurtaArray[awt].MuDayNum > Pc1) && (awt < Cntr - 1)) { if (awt > 0) { awt--; } else { break; } }
                while ((MuhurtaArray[awt].MuDayNum < Pc1) && (awt < Cntr - 1) && ((Pc1 - MuhurtaArray[awt].MuDayNum) > 0.0002)) { awt++; }
                if (awt > 0)
                {
                    // A start boundary is inserted only when Pc1 is more than 0.0002 from both
                    // neighbours; otherwise the nearby entry serves as the start. The inserted
                    // copy keeps entry awt's fields and takes only Pc1 as its time.
                    if (((MuhurtaArray[awt].MuDayNum > Pc1) && (MuhurtaArray[awt - 1].MuDayNum < Pc1)) && (((MuhurtaArray[awt].MuDayNum - Pc1) > 0.0002) && ((Pc1 - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc1; Cntr++; }
                }
                else
                { if ((MuhurtaArray[awt].MuDayNum > Pc1) && ((MuhurtaArray[awt].MuDayNum - Pc1) > 0.0002)) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc1; Cntr++; } }
                // From the entry after the start boundary, every entry earlier than Pc1A is
                // flagged. An end boundary at Pc1A is then inserted with the flag under the same
                // 0.0002 rule, leaving awt just past it.
                if (awt < Cntr - 1)
                {
                    awt++;
                    MuhurtaArray[awt].PaadVedh = PRand;
                    while ((MuhurtaArray[awt].MuDayNum < Pc1A) && (awt < Cntr - 1)) { MuhurtaArray[awt].PaadVedh = PRand; awt++; }
                    if ((MuhurtaArray[awt].MuDayNum > Pc1A) && (MuhurtaArray[awt - 1].MuDayNum < Pc1A) && (((MuhurtaArray[awt].MuDayNum - Pc1A) > 0.0002) && ((Pc1A - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc1A; MuhurtaArray[awt].PaadVedh = PRand; Cntr++; awt++; }
                }
                // sb holds the span's start and end as date and time text, with PRand, the degree
                // value, goodOrBad and the group number.
                pcDate.NumToDateType(Pc1); pcTime.NumToTimeType(Pc1); sb = "VEDHA STARTS: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: ";
                pcDate.NumToDateType(Pc1A); pcTime.NumToTimeType(Pc1A); sb += "VEDHA FINISHES: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: Rand =" + PRand.ToString() + "; MRec1=" + MRecord1.ToString() + "; Hrs=" + goodOrBad + ";(MRec1) [3/40] =" + Convert.ToInt32(Math.Floor(MRecord1 * 3 / 40));
            }
            // Position 2 flags Pc1A to Pc2; unlike the first block, the search only moves forward
            // from the current awt.
            if (((retSomething1A == 2) && (Convert.ToByte(Math.Floor((MRecord1A) * 3 / 40)) == dType)) || ((retSomething2 == 2) && (Convert.ToByte(Math.Floor((MRecord2) * 3 / 40)) == dType)))
            {
                while ((MuhurtaArray[awt].MuDayNum < Pc1A) && (awt < Cntr - 1)) { awt++; }
                if (awt > 0)
                {
                    if (((MuhurtaArray[awt].MuDayNum > Pc1A) && (MuhurtaArray[awt - 1].MuDayNum < Pc1A)) && (((MuhurtaArray[awt].MuDayNum - Pc1A) > 0.0002) && ((Pc1A - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc1A; Cntr++; }
                }
                else
                { if ((MuhurtaArray[awt].MuDayNum > Pc1A) && ((MuhurtaArray[awt].MuDayNum - Pc1A) > 0.0002)) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc1A; Cntr++; } }
                if (awt < Cntr - 1)
                {
                    awt++;
                    MuhurtaArray[awt].PaadVedh = PRand;
                    while ((MuhurtaArray[awt].MuDayNum < Pc2) && (awt < Cntr - 1)) { MuhurtaArray[awt].PaadVedh = PRand; awt++; }
                    if ((MuhurtaArray[awt].MuDayNum > Pc2) && (MuhurtaArray[awt - 1].MuDayNum < Pc2) && (((MuhurtaArray[awt].MuDayNum - Pc2) > 0.0002) && ((Pc2 - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc2; Cntr++; MuhurtaArray[awt].PaadVedh = PRand; awt++; }
                }
                pcDate.NumToDateType(Pc1A); pcTime.NumToTimeType(Pc1A); sb = "VEDHA STARTS: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: ";
                pcDate.NumToDateType(Pc2); pcTime.NumToTimeType(Pc2); sb += "VEDHA FINISHES: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: Rand =" + PRand.ToString() + "; MRec1=" + MRecord1A.ToString() + "; Hrs=" + goodOrBad + ";(MRec1) [3/40] =" + Convert.ToInt32(Math.Floor(MRecord1A * 3 / 40));
            }
            // Position 1 flags Pc2 to Pc3 by the same steps.
            if (((retSomething2 == 1) && (Convert.ToByte(Math.Floor((MRecord2) * 3 / 40)) == dType)) || ((retSomething3 == 1) && (Convert.ToByte(Math.Floor((MRecord3) * 3 / 40)) == dType)))
            {
                while ((MuhurtaArray[awt].MuDayNum < Pc2) && (awt < Cntr - 1)) { awt++; }
                if (awt > 0)
                {
                    if (((MuhurtaArray[awt].MuDayNum > Pc2) && (MuhurtaArray[awt - 1].MuDayNum < Pc2)) && (((MuhurtaArray[awt].MuDayNum - Pc2) > 0.0002) && ((Pc2 - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc2; Cntr++; }
                }
                else
                { if ((MuhurtaArray[awt].MuDayNum > Pc2) && ((MuhurtaArray[awt].MuDayNum - Pc2) > 0.0002)) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc2; Cntr++; } }
                if (awt < Cntr - 1)
                {
                    awt++;
                    MuhurtaArray[awt].PaadVedh = PRand;
                    while ((MuhurtaArray[awt].MuDayNum < Pc3) && (awt < Cntr - 1)) { MuhurtaArray[awt].PaadVedh = PRand; awt++; }
                    if ((MuhurtaArray[awt].MuDayNum > Pc3) && (MuhurtaArray[awt - 1].MuDayNum < Pc3) && (((MuhurtaArray[awt].MuDayNum - Pc3) > 0.0002) && ((Pc3 - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc3; MuhurtaArray[awt].PaadVedh = PRand; Cntr++; awt++; }
                }
                pcDate.NumToDateType(Pc2); pcTime.NumToTimeType(Pc2); sb = "VEDHA STARTS: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: ";
                pcDate.NumToDateType(Pc3); pcTime.NumToTimeType(Pc3); sb += "VEDHA FINISHES: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: Rand =" + PRand.ToString() + "; MRec1=" + MRecord2.ToString() + "; Hrs=" + goodOrBad + ";(MRec1) [3/40] =" + Convert.ToInt32(Math.Floor(MRecord2 * 3 / 40));
            }
            // Position 0 flags Pc3 to Pc3A; this block inserts no end boundary at Pc3A.
            if (((retSomething3 == 0) && (Convert.ToByte(Math.Floor((MRecord3) * 3 / 40)) == dType)) || ((retSomething3A == 0) && (Convert.ToByte(Math.Floor((MRecord3A) * 3 / 40)) == dType)))
            {
                while ((MuhurtaArray[awt].MuDayNum < Pc3) && (awt < Cntr - 1)) { awt++; }
                if (awt > 0)
                {
                    if (((MuhurtaArray[awt].MuDayNum > Pc3) && (MuhurtaArray[awt - 1].MuDayNum < Pc3)) && (((MuhurtaArray[awt].MuDayNum - Pc3) > 0.0002) && ((Pc3 - MuhurtaArray[awt - 1].MuDayNum) > 0.0002))) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc3; Cntr++; }
                }
                else
                { if ((MuhurtaArray[awt].MuDayNum > Pc3) && ((MuhurtaArray[awt].MuDayNum - Pc3) > 0.0002)) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Pc3; Cntr++; } }
                if (awt < Cntr - 1)
                {
                    awt++;
                    MuhurtaArray[awt].PaadVedh = PRand;
                    // Entries at Pc3A itself are flagged here, since the test is <= where the
                    // earlier blocks use <.
                    while ((MuhurtaArray[awt].MuDayNum <= Pc3A) && (awt < Cntr - 1)) { MuhurtaArray[awt].PaadVedh = PRand; awt++; }
                    // Instead of splitting at Pc3A, an entry lying no more than 0.0002 after Pc3A
                    // is flagged as well, so it takes in the end of the span.
                    if ((MuhurtaArray[awt].MuDayNum > Pc3A) && (MuhurtaArray[awt - 1].MuDayNum < Pc3A) && (((MuhurtaArray[awt].MuDayNum - Pc3A) <= 0.0002)))
                    { MuhurtaArray[awt].PaadVedh = PRand; awt++; }
                }
                pcDate.NumToDateType(Pc3); pcTime.NumToTimeType(Pc3); sb = "VEDHA STARTS: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: ";
                pcDate.NumToDateType(Pc3A); pcTime.NumToTimeType(Pc3A); sb += "VEDHA FINISHES: " + pcDate.DateToStr() + ", " + pcTime.TimeToStrFull() + " :: Rand =" + PRand.ToString() + "; MRec1=" + MRecord3.ToString() + "; Hrs=" + goodOrBad + ";(MRec1) [3/40] =" + Convert.ToInt32(Math.Floor(MRecord3 * 3 / 40));
            }
        }

        /// <summary>
        /// Flags with KrantiSamya = 1 the entries inside each database window lying wholly between
        /// the sunrises of the first and last entries' days. Each window is aligned to entry
        /// boundaries by splitting at its start and end before flagging.
        /// </summary>
        void ChoughdyakReset()
        {
            // MuhurtaArray[Cntr] is read as the last entry here and below.
            double fromDate = Astro.SunRise(MuhurtaArray[0].MuDayNum); double toDate = Astro.SunRise(MuhurtaArray[Cntr].MuDayNum);
            DataTable nDt=new DataTable(); double nDate; double xDate;
            string SQLString = string.Empty; int y,ptrStrt;
            // InvariantCulture keeps '.' as the decimal separator in the SQL text under any
            // locale. The 0.0000000001 on the column side lets an end lying within that margin
            // below toDate still count as after it.
            SQLString = @"SELECT * From 2014ChoughdyakEnd Where ChoughdyakEnd+0.0000000001>" + toDate.ToString(CultureInfo.InvariantCulture) + @" Order By ChoughdyakEnd";
            nDt = (DataTable)DBModule.GetDataTable(SQLString, @"2014.db3", true);
            // Rows[0] is the earliest qualifying end; if the query returns no row, this index
            // throws. Adding 0.000000001 lets a window ending exactly there pass the <= test
            // below.
            nDate = Convert.ToDouble(nDt.Rows[0][@"ChoughdyakEnd"]) + 0.000000001;
            SQLString = @"SELECT * From 2014ChoughdyakStart Where ChoughdyakStart+0.0000000001>=" + fromDate.ToString(CultureInfo.InvariantCulture) + @" Order By ChoughdyakStart";
            nDt = (DataTable)DBModule.GetDataTable(SQLString, @"2014.db3", true);
            // Moving 0.000000001 before the earliest start lets the strict > test below keep the
            // window that begins there.
            xDate = Convert.ToDouble(nDt.Rows[0][@"ChoughdyakStart"]) - 0.000000001;
            // Only windows starting after xDate and ending by nDate come back, ordered by start.
            SQLString = @"SELECT * From 2014ChoughdyakChete Where ChoughdyakStart+0.0000000001>" + xDate.ToString(CultureInfo.InvariantCulture) + @" And ChoughdyakEnd<=" + nDate.ToString(CultureInfo.InvariantCulture) + @" Order By ChoughdyakStart";
            nDt = (DataTable)DBModule.GetDataTable(SQLString, @"2014.db3", true);
            double Chdykstrt = 0; double ChdykEnd = 0;
            int covup = 0;
            for (y = 0; y < nDt.Rows.Count; y++)
            {
                Chdykstrt = Convert.ToDouble(nDt.Rows[y][@"ChoughdyakStart"]);
                ChdykEnd = Convert.ToDouble(nDt.Rows[y][@"ChoughdyakEnd"]);
                // Scans for the first entry at or after the window's start. With entries in time
                // order, every later entry in the same scan lies at or after the window's end, so
                // those passes leave the array unchanged.
                for (ptrStrt = 0; ptrStrt <= Cntr; ptrStrt++)
                {
                    covup = 0;
                    if ((MuhurtaArray[ptrStrt].MuDayNum >= Chdykstrt))
                    {
                        awt = ptrStrt;
                        // Splits at the window's start only when it falls strictly between entries
                        // awt - 1 and awt and the window reaches past entry awt. awt then moves to
                        // the copied entry, leaving ptrStrt on the new start boundary.
                        if ((ChdykEnd > MuhurtaArray[awt].MuDayNum) && (awt < Cntr) && (awt > 0) && (Chdykstrt < MuhurtaArray[awt].MuDayNum) && (Chdykstrt > MuhurtaArray[awt - 1].MuDayNum)) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = Chdykstrt; Cntr++; awt++; }
                        // Advances to the first entry not earlier than the window's end, stopping
                        // at the last entry; covup records how far awt moved from ptrStrt.
                        while (ChdykEnd > MuhurtaArray[awt].MuDayNum)
                        {
                            if (awt == Cntr) { break; }
                            awt++;
                            covup = awt - ptrStrt;
                        }
                        // The end is split only when the interval covered at least one entry and
                        // the end lies strictly before the entry reached.
                        if ((ChdykEnd < MuhurtaArray[awt].MuDayNum) && (awt > ptrStrt)) { MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt])); MuhurtaArray[awt].MuDayNum = ChdykEnd; Cntr++; }
                        // Flags from the end position down to the entry just after ptrStrt, so the
                        // start boundary itself stays unflagged.
                        while (awt > ptrStrt)
                        {
                            MuhurtaArray[awt].KrantiSamya = 1;
                            awt--;
                        }
                        // Together with the for loop's increment, this lands just past the end
                        // position.
                        ptrStrt += covup;
                    }
                }
            }
        }

        /// <summary>
        /// Flags with MrityuBaan = 1 the entries covering each stretch of stream 2 from a record in
        /// slice 1 to the record after it, inserting a boundary entry at both record dates. The
        /// routines below repeat this with other slice pairs and flag fields.
        /// </summary>
        void MrityuChakraPoints()
        {
            long idxPtr;
            int L;
            // RightLimit is the last entry's time, taken before any insertion; every insertion
            // lands at or before that entry, so its time does not change.
            double RightLimit = MuhurtaArray[Cntr].MuDayNum;
            // Positions stream 2 on the MuFromDate to MuToDate range and saves the record number,
            // which SetPosToRecordNo restores before returning.
            TransitFile.ReadForward(2, MuFromDate, MuToDate);
            idxPtr = TransitFile.CurrRec; L = 0;
            // A first record already in slice 2, the closing slice, closes a span opened before
            // the range. Every entry earlier than its date is flagged, and a flagged boundary is
            // inserted there unless the scan ran past the last entry.
            if (TransitFile.N2TD.SunDeg % 30 % 9 == 2)
            {
                while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].MrityuBaan = 1; L++; if (L > Cntr) break; }
                if (L < Cntr + 1)
                {
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L]));
                    MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].MrityuBaan = 1; L++; Cntr++;
                }     
            }
            // Reads records while their dates stay before RightLimit; ReadForward returning false
            // ends the scan.
            while (TransitFile.N2TD.Date < RightLimit)
            {
                if (TransitFile.N2TD.SunDeg % 30 % 9 == 1)
                {
                    // The record date is below RightLimit, so the last entry always stops this
                    // search.
                    while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { L++; }
                    // The opening boundary is left unflagged, because only entries after it belong
                    // to the span.
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; L++; Cntr++;
                    // The next record closes the span: earlier entries are flagged and a flagged
                    // closing boundary is inserted. Opening at 10.2 and closing at 10.5 over
                    // entries 10.3 and 10.6 gives 10.2, 10.3 flagged, 10.5 flagged, 10.6.
                    if (TransitFile.ReadForward(2))
                    {
                        while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].MrityuBaan = 1; L++; if (L > Cntr) break; }
                        if (L < Cntr + 1) { MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].MrityuBaan = 1; L++; Cntr++; }
                    }
                    else break;
                }
                // Also advances past the closing record, so a closing record is never read as an
                // opening one.
                if (!TransitFile.ReadForward(2)) break;
            }
            TransitFile.SetPosToRecordNo(idxPtr, 2);
        }

        /// <summary>
        /// Same scheme with AgniBaan, opening on slice 2 and closing on slice 3.
        /// </summary>
        void AgniChakraPoints()
        {
            long idxPtr;
            int L;
            // Returns before the stream is positioned when element 4 or 3 of mmVastuSpecial is 4,
            // so stream 2 keeps its position.
            if (mmVastuSpecial[4] == 4 || mmVastuSpecial[3] == 4) return;
            double RightLimit = MuhurtaArray[Cntr].MuDayNum;
            TransitFile.ReadForward(2, MuFromDate, MuToDate); idxPtr = TransitFile.CurrRec; L = 0;
            if (TransitFile.N2TD.SunDeg % 30 % 9 == 3)
            {
                while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].AgniBaan = 1; L++; if (L > Cntr) break; }
                if (L < Cntr + 1)
                {
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L]));
                    MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].AgniBaan = 1; L++; Cntr++;
                }
            }
            while (TransitFile.N2TD.Date < RightLimit)
            {
                if (TransitFile.N2TD.SunDeg % 30 % 9 == 2)
                {
                    while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { L++; }
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; L++; Cntr++;
                    if (TransitFile.ReadForward(2))
                    {
                        while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].AgniBaan = 1; L++; if (L > Cntr) break; }
                        if (L < Cntr + 1)
                        {
                            MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L]));
                            MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].AgniBaan = 1; L++; Cntr++;
                        }
                    }
                    else break;
                }
                if (!TransitFile.ReadForward(2)) break;
            }
            TransitFile.SetPosToRecordNo(idxPtr, 2);
        }

        /// <summary>
        /// Same scheme with NripBaan, opening on slice 4 and closing on slice 5.
        /// </summary>
        void NripChakraPoints()
        {
            long idxPtr;
            int L;
            TransitFile.ReadForward(2, MuFromDate, MuToDate);
            idxPtr = TransitFile.CurrRec; L = 0;
            // No entry has been inserted yet, so reading RightLimit after positioning the stream
            // gives the same value.
            double RightLimit = MuhurtaArray[Cntr].MuDayNum;
            if (TransitFile.N2TD.SunDeg % 30 % 9 == 5)
            {
                while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].NripBaan = 1; L++; if (L > Cntr) break; }
                if (L < Cntr + 1)
                {
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L]));
                    MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].NripBaan = 1; L++; Cntr++;
                }
            }
            while (TransitFile.N2TD.Date < RightLimit)
            {
                if (TransitFile.N2TD.SunDeg % 30 % 9 == 4)
                {
                    while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { L++; }
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; L++; Cntr++;
                    if (TransitFile.ReadForward(2))
                    {
                        while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].NripBaan = 1; L++; if (L > Cntr) break; }
                        if (L < Cntr + 1) { MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].NripBaan = 1; L++; Cntr++; }
                    }
                    else break;
                }
                if (!TransitFile.ReadForward(2)) break;
            }
            TransitFile.SetPosToRecordNo(idxPtr, 2);
        }

        /// <summary>
        /// Same scheme with ChorBaan, opening on slice 6 and closing on slice 7.
        /// </summary>
        void ChorChakraPoints()
        {
            long idxPtr;
            int L;
            // Returns before the stream is positioned when element 6 or 5 of mmYatra is 4.
            if (mmYatra[6] == 4 || mmYatra[5] == 4) return;
            double RightLimit = MuhurtaArray[Cntr].MuDayNum;
            TransitFile.ReadForward(2, MuFromDate, MuToDate); idxPtr = TransitFile.CurrRec; L = 0;
            if (TransitFile.N2TD.SunDeg % 30 % 9 == 7)
            {
                while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].ChorBaan = 1; L++; if (L > Cntr) break; }
                if (L < Cntr + 1)
                {
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L]));
                    MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].ChorBaan = 1; L++; Cntr++;
                }
            }
            while (TransitFile.N2TD.Date < RightLimit)
            {
                if (TransitFile.N2TD.SunDeg % 30 % 9 == 6)
                {
                    while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { L++; }
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; L++; Cntr++;
                    if (TransitFile.ReadForward(2))
                    {
                        while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].ChorBaan = 1; L++; if (L > Cntr) break; }
                        if (L < Cntr + 1) { MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].ChorBaan = 1; L++; Cntr++; }
                    }
                    else break;
                }
                if (!TransitFile.ReadForward(2)) break;
            }
            TransitFile.SetPosToRecordNo(idxPtr, 2);
        }

        /// <summary>
        /// Same scheme with RogaBaan, opening on slice 8 and closing on slice 0.
        /// </summary>
        void RogaChakraPoints()
        {
            long idxPtr;
            int L;
            double RightLimit = MuhurtaArray[Cntr].MuDayNum;
            TransitFile.ReadForward(2, MuFromDate, MuToDate); idxPtr = TransitFile.CurrRec; L = 0;
            // Same scheme, with the opening test on 0 (the slice after 8) and slice 8 preceding it;
            // degree 0 of a sign follows degree 29 (slice 2), not slice 8, so it does not open.
            if (TransitFile.N2TD.SunDeg % 30 % 9 == 0 && TransitFile.N2TD.SunDeg % 30 != 0)
            {
                while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].RogaBaan = 1; L++; if (L > Cntr) break; }
                if (L < Cntr + 1)
                {
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L]));
                    MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].RogaBaan = 1; L++; Cntr++;
                }
            }
            while (TransitFile.N2TD.Date < RightLimit)
            {
                // Slice 8 opens the span, and the record read next closes it.
                if (TransitFile.N2TD.SunDeg % 30 % 9 == 8)
                {
                    while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { L++; }
                    MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; L++; Cntr++;
                    if (TransitFile.ReadForward(2))
                    {
                        while (TransitFile.N2TD.Date > MuhurtaArray[L].MuDayNum) { MuhurtaArray[L].RogaBaan = 1; L++; if (L > Cntr) break; }
                        if (L < Cntr + 1) { MuhurtaArray.Insert(L, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[L])); MuhurtaArray[L].MuDayNum = TransitFile.N2TD.Date; MuhurtaArray[L].RogaBaan = 1; L++; Cntr++; }
                    }
                    else break;
                }
                if (!TransitFile.ReadForward(2)) break;
            }
            // Restores stream 2 to the record saved at the start.
            TransitFile.SetPosToRecordNo(idxPtr, 2);
        }
    }
}

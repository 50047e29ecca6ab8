/*
 * Marks astrological screens on the shared MuhurtaArray, a time-ordered list of entries each with
 * a day number (MuDayNum), weekday (Vaar), tithi and star positions. Each screen runs only when
 * its byte in mmSpecialCheck, mmEclipse or mmVivahSpecial is not 4. Most screens find day
 * boundaries by watching Vaar change between neighbouring entries, then set a flag on every entry
 * of the affected days. Some screens insert copied entries at computed times, which shifts later
 * indexes and raises Cntr, the index of the last entry. The field awt is shared scratch state,
 * reset by each screen before use.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Runs the tithi-at-day-end, kshay tithi, Sankranti and Gola sandhi screens over entries 0
        /// to Cntr; every screen in this method is skipped when byte 20 is 4.
        /// </summary>
        private void ApplySpecialChecks()
        {
            if (mmSpecialCheck[20] != 4)
            {
                byte nxtTithi, nxtVaar;
                int j, k;

                //Specific Tithi last day - Check byte 3
                if (mmSpecialCheck[3] != 4)
                {
                    // nxtTithi holds the tithi at the end of the previous day; nxtVaar starts one
                    // weekday past entry 0, so the boundary branch fires at k = 1 unless entry 1
                    // already falls on the next weekday, seeding the tracking with day 0.
                    nxtTithi = MuhurtaArray[0].Tithi;
                    nxtVaar = (byte)((MuhurtaArray[0].Vaar + 1) % 7);
                    awt = 1;
                    j = 0;

                    // Each time Vaar changes at k, entries awt to k-1 form the day that just
                    // ended, and Tithi[k-1] is the tithi in force at its end.
                    for (k = 1; k <= Cntr; k++)
                    {
                        if (nxtVaar != MuhurtaArray[k].Vaar)
                        {
                            // The same tithi ends two consecutive days, so that day's entries get
                            // 1; for example, both days ending in tithi 7 marks the second day.
                            // Entry 0 and the final day, which never reaches a later Vaar change,
                            // are never marked.
                            if (MuhurtaArray[k - 1].Tithi == nxtTithi) {
                                j = awt;
                                for (; j < k; j++) { MuhurtaArray[j].TithiAdhik_Kshay = 1; }
                            }
                            // Rolls the window forward: this day's closing tithi becomes the
                            // reference, and awt points at the first entry of the new day.
                            nxtTithi = MuhurtaArray[k - 1].Tithi;
                            awt = k;
                            nxtVaar = MuhurtaArray[k].Vaar;
                        }
                    }
                }

                // Screen Kshay Tithi - Check byte 4
                if (mmSpecialCheck[4] != 4)
                {
                    nxtTithi = MuhurtaArray[0].Tithi;
                    nxtVaar = (byte)((MuhurtaArray[0].Vaar + 1) % 7);
                    awt = 1;
                    j = 0;

                    // Same day walk as byte 3, but marks 2 when the closing tithi moved on by more
                    // than one, as in a day ending in tithi 7 after the previous day ended in 5 (7
                    // - 5 = 2 > 1).
                    for (k = 1; k <= Cntr; k++)
                    {
                        if (nxtVaar != MuhurtaArray[k].Vaar)
                        {
                            // 30 Tithis are there, dropping one Tithi makes it 29
                            if (Astronomy.Modulo(MuhurtaArray[k - 1].Tithi - nxtTithi, 30) > 1)
                            {
                                j = awt;
                                for (; j < k; j++) { MuhurtaArray[j].TithiAdhik_Kshay = 2; }
                            }
                            nxtTithi = MuhurtaArray[k - 1].Tithi;
                            awt = k;
                            nxtVaar = MuhurtaArray[k].Vaar;
                        }
                    }
                }

                // hash_day holds the sign or quarter number of each transit, hash_date its day
                // number, and hash maps each transit to the index of the first entry at or after
                // it; all three use the same sequential key.
                Hashtable hash_day = new Hashtable(), hash_date = new Hashtable(),
                                 hash = new Hashtable();
                int z, maxCnt, n;
                string[] s2;
                string s1;
                int m, f;
                int v, w, x, y, z1;
                byte g, k1;
                int a3, b3, c3, d3, e3;

                //Screen Sankranti last day - Check byte 0
                if (mmSpecialCheck[0] != 4)
                {
                    // Loads transit rows for the date range into TransitFile.Type2Rows; the first
                    // comma-separated value of PrevNextZero is read as a longitude.
                    TransitFile.ReadForward(2, MuFromDate, MuToDate);
                    z = 0;
                    for (m = 0; m < TransitFile.Type2Rows.Rows.Count; m++)
                    {
                        s2 = TransitFile.Type2Rows.Rows[m]["PrevNextZero"].ToString().Split(',');
                        // Only longitudes at a multiple of 30 count, and the stored value is
                        // 1-based: 90 gives 90 / 30 + 1 = 4.
                        if (Convert.ToDouble(s2[0]) % 30 == 0)
                        {
                            hash_day.Add(z, Convert.ToDouble(s2[0]) / 30 + 1);
                            hash_date.Add(z, Convert.ToDouble(TransitFile.Type2Rows.Rows[m]["MuDayNum"]));
                            z++;
                        }
                    }

                    f = 0;
                    for (v = 0; v < z; v++)
                    {
                        // The search restarts at the previous hit f, which assumes both transits
                        // and entries rise in MuDayNum.
                        for (w = f; w <= Cntr; w++)
                        {
                            if (MuhurtaArray[w].MuDayNum >= Convert.ToDouble(hash_date[v]))
                            {
                                // A transit after the last entry gets no key in hash, and is
                                // skipped below.
                                hash.Add(v, w); f = w; break;
                            }
                        }
                    }

                    g = 0;
                    k1 = 0;
                    for (x = 0; x < z; x++)
                    {
                        if (!hash.ContainsKey(x)) { continue; }
                        // f is the entry where the Sankranti falls and g its weekday; the two
                        // loops below spread k1 to every entry of that weekday around f.
                        f = Convert.ToInt32(hash[x]);
                        g = MuhurtaArray[f].Vaar;
                        k1 = Convert.ToByte(hash_day[x]);
                        for (y = f + 1; y <= Cntr; y++)
                        {
                            if (g != MuhurtaArray[y].Vaar) { break; }
                            MuhurtaArray[y].Sankranti = k1;
                        }
                        // Walks back from f through the same weekday; on the first entry of
                        // another day f becomes that index, the last entry of the day before. If
                        // the walk reaches index 0 without a break, f keeps the transit index.
                        for (z1 = f; z1 >= 0; z1--)
                        {
                            if (g == MuhurtaArray[z1].Vaar) { MuhurtaArray[z1].Sankranti = k1; }
                            else { f = z1; break; }
                        }

                        // Check byte 1
                        if (mmSpecialCheck[1] != 4)
                        {
                            // Adding 6 mod 7 steps back one weekday (weekday 3 gives 2), and the
                            // walk from f marks the day before the Sankranti with 13. When f still
                            // points inside the Sankranti day, the first check breaks at once and
                            // nothing is marked.
                            g = (byte)((g + 6) % 7);
                            for (a3 = f; a3 >= 0; a3--)
                            {
                                if (g != MuhurtaArray[a3].Vaar) { break; }
                                MuhurtaArray[a3].Sankranti = 13;
                            }
                        }
                    }
                }

                //Screen Gola sandhi day - Check byte 2
                if (mmSpecialCheck[2] != 4)
                {
                    // Reloads transit rows with type 4 and rebuilds the three tables; here
                    // PrevNextZero is a single number, not a comma list.
                    TransitFile.ReadForward(4, MuFromDate, MuToDate);
                    hash_day = new Hashtable();
                    hash_date = new Hashtable();
                    hash = new Hashtable();
                    f = 0;
                    for (b3 = 0; b3 < TransitFile.Type2Rows.Rows.Count; b3++)
                    {
                        s1 = TransitFile.Type2Rows.Rows[b3]["PrevNextZero"].ToString();
                        // Only multiples of 90 count: 0, 90, 180 and 270 become 1, 2, 3 and 4.
                        if (Convert.ToDouble(s1) % 90 == 0)
                        {
                            hash_day.Add(f, Convert.ToDouble(s1) / 90 + 1);
                            hash_date.Add(f, Convert.ToDouble(TransitFile.Type2Rows.Rows[b3]["MuDayNum"]));
                            f++;
                        }
                    }

                    maxCnt = 0;
                    n = 0;
                    m = 0;
                    for (c3 = 0; c3 < f; c3++)
                    {
                        for (d3 = maxCnt; d3 <= Cntr; d3++)
                        {
                            if (MuhurtaArray[d3].MuDayNum >= Convert.ToDouble(hash_date[c3]))
                            {
                                hash.Add(c3, d3); maxCnt = d3; break;
                            }
                        }
                    }

                    g = 0;
                    k1 = 0;
                    // Keys are read as 0 to hash.Count - 1, so the transits matched to an entry
                    // are expected to be the first ones in order.
                    for (e3 = 0; e3 < hash.Count; e3++)
                    {
                        maxCnt = Convert.ToInt32(hash[e3]);
                        g = MuhurtaArray[maxCnt].Vaar;
                        k1 = Convert.ToByte(hash_day[e3]);
                        // Marks the rest of the transit day forward and stores in n the first
                        // entry of the next day; n and m start at 0 and otherwise keep their value
                        // from the previous transit when a loop runs to the end of the array.
                        for (y = maxCnt + 1; y <= Cntr; y++)
                        {
                            if (g == MuhurtaArray[y].Vaar) { MuhurtaArray[y].Ayan_Gola = k1; }
                            else { n = y; break; }
                        }
                        for (a3 = maxCnt; a3 >= 0; a3--)
                        {
                            if (g == MuhurtaArray[a3].Vaar) { MuhurtaArray[a3].Ayan_Gola = k1; }
                            else { m = a3; break; }
                        }

                        // Extends the mark to the following weekday, then (g + 5) % 7 returns to
                        // one weekday before the transit day: from weekday 2, g becomes 3 and then
                        // (3 + 5) % 7 = 1. Three days in all carry Ayan_Gola.
                        g = (byte)((g + 1) % 7);
                        for (y = n; y <= Cntr; y++)
                        {
                            if (g != MuhurtaArray[y].Vaar) { break; }
                            MuhurtaArray[y].Ayan_Gola = k1;
                        }
                        g = (byte)((g + 5) % 7);
                        for (z1 = m; z1 >= 0; z1--)
                        {
                            if (g != MuhurtaArray[z1].Vaar) { break; }
                            MuhurtaArray[z1].Ayan_Gola = k1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts cut entries shortly before each tithi and star change and marks the entries in
        /// between, then runs the star-based vedh, yuti and Panchak pada screens; the inserts raise
        /// Cntr, so later loops see the longer array.
        /// </summary>
        private void CutAtTithiAndNakshatraChanges()
        {
            double t_speMu;
            if (mmSpecialCheck[20] != 4)
            {
                // Tithi Fragment - Check byte 7
                if (mmSpecialCheck[7] != 4)
                {
                    byte curr_Tithi = MuhurtaArray[0].Tithi;
                    t_speMu = 0;
                    awt = 1;

                    for (int k = 1; k <= Cntr; k++)
                    {
                        if (curr_Tithi != MuhurtaArray[k].Tithi)
                        {
                            // The cut time is one thirtieth of a day before the last entry of the
                            // old tithi. Example: entries at 10.00, 10.02, 10.04 with a new tithi
                            // at 10.06 give t = 10.04 - 0.0333 = 10.0067; the walk below stops at
                            // index 0 and awt ends at 1.
                            t_speMu = (MuhurtaArray[k - 1].MuDayNum) - (1.0 / 30);
                            awt = k - 1;
                            // Find correct position using a loop
                            while ((t_speMu < MuhurtaArray[awt].MuDayNum) && (awt > 0)) { awt--; }
                            // awt now indexes the first entry later than the cut time, or 1 when
                            // the walk ran down to 0.
                            awt++;
                            
                            // A copy of that entry, moved to the cut time, is inserted before it;
                            // the old tithi's entries each move up one place, so its last entry
                            // now sits at k.
                            MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                            MuhurtaArray[awt].MuDayNum = t_speMu;
                            
                            // Flags each entry from just after the cut up to the last entry of the
                            // old tithi; in the example, the entries at 10.02 and 10.04.
                            while (awt < k) { awt++; MuhurtaArray[awt].TithiEnd = curr_Tithi; }
                            Cntr++;
                            // With Cntr raised, k++ puts k back on the first entry of the new
                            // tithi, whose value becomes the one to compare against next.
                            k++;
                            curr_Tithi = MuhurtaArray[k].Tithi;
                        }
                    }
                }

                // Nakshatra Fragment - Check byte 6
                if (mmSpecialCheck[6] != 4)
                {
                    byte curr_Nak = MuhurtaArray[0].Nakshatra[2];
                    t_speMu = 0;
                    awt = 1;

                    for (int k = 1; k <= Cntr; k++)
                    {
                        if (curr_Nak != MuhurtaArray[k].Nakshatra[2])
                        {
                            // Same cut-and-mark pass on the moon's star, Nakshatra[2], with a
                            // window of 0.05 day.
                            t_speMu = (MuhurtaArray[k - 1].MuDayNum) - 0.05;
                            awt = k - 1;
                            while ((t_speMu < MuhurtaArray[awt].MuDayNum) && (awt > 0)) { awt--; }
                            awt++;
                            MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                            MuhurtaArray[awt].MuDayNum = t_speMu;

                            // The recorded star is stored 1-based as curr_Nak + 1.
                            while (awt < k) { awt++; MuhurtaArray[awt].NakshatraEnd = (byte)(curr_Nak + 1); }
                            Cntr++;
                            k++;
                            curr_Nak = MuhurtaArray[k].Nakshatra[2];
                        }
                    }
                }

                // Nakshatra Paat - Check byte 8
                if (mmSpecialCheck[8] != 4)
                {
                    byte curr_Nak = 0;
                    for (int k = 0; k <= Cntr; k++)
                    {
                        // Marks stretches where the star sums with Nakshatra[1], taken through Modulo
                        // with 27, to 8; the inner loop leaves k on the first entry of the next
                        // star, and the outer k++ then steps past it.
                        if ((byte)Astronomy.Modulo(MuhurtaArray[k].Nakshatra[1] + MuhurtaArray[k].Nakshatra[2], 27) == 8)
                        {
                            curr_Nak = MuhurtaArray[k].Nakshatra[2];
                            for (; curr_Nak == MuhurtaArray[k].Nakshatra[2] && k < Cntr; k++)
                            {
                                // Because the inner loop stops at k < Cntr, the entry at Cntr is
                                // never flagged.
                                MuhurtaArray[k].Paat = 1;
                            }
                        }
                    }
                }

                // Marana Moola Panchak - Check byte 10
                if (mmSpecialCheck[10] != 4)
                {
                    // Nakshatra indexes 1, 3, 7, 8 and 9 are passed as the Sun, Mars, Saturn, Rahu
                    // and Ketu stars and index 2 as the Moon's star.
                    for (int i = 0; i <= Cntr; i++)
                    {
                        MarkMaranaMoolaPanchak(MuhurtaArray[i].Nakshatra[1], MuhurtaArray[i].Nakshatra[3], MuhurtaArray[i].Nakshatra[7],
                            MuhurtaArray[i].Nakshatra[8], MuhurtaArray[i].Nakshatra[9], MuhurtaArray[i].Nakshatra[2], i);
                    }
                }

                // Vrataraka Panchak - Check byte 9
                if (mmSpecialCheck[9] != 4)
                {
                    // Passes the Mars, Saturn, Rahu and Ketu stars with the moon's star and
                    // Rasi[2]; each entry is checked on its own.
                    for (int i = 0; i <= Cntr; i++)
                    {
                        MarkMoonYuti(MuhurtaArray[i].Nakshatra[3], MuhurtaArray[i].Nakshatra[7], MuhurtaArray[i].Nakshatra[8],
                            MuhurtaArray[i].Nakshatra[9], MuhurtaArray[i].Nakshatra[2], MuhurtaArray[i].Rasi[2], i);
                    }
                }

                // Planet Transition Period - Check byte 11
                if (mmSpecialCheck[11] != 4) { RogaChakraPoints(); }

                // Over Sun Period - Check byte 12
                if (mmSpecialCheck[12] != 4) { ChoughdyakReset(); }

                // Panchak Pada Steps - Check byte 18
                if (mmSpecialCheck[18] != 4) //Check for only budha, guru, shukra
                {
                    byte Curr_Rasi = 0, Curr_Nak = 0;
                    // g is both the Nakshatra index scanned (4, 5, 6) and the planet code handed
                    // on to CheckPanchakPada.
                    for (int g = 4; g < 7; g++)
                    {
                        for (int i = 0; i <= Cntr; i++)
                        {
                            // Curr_Rasi holds the moon's star, not a rasi; a check runs only when
                            // the planet's star or the moon's star differs from the previous
                            // entry. Both start at 0 and carry over between planets, so the first
                            // entry of a pass is compared with the last entry of the previous
                            // pass.
                            if ((Curr_Nak != MuhurtaArray[i].Nakshatra[g]) || (Curr_Rasi != MuhurtaArray[i].Nakshatra[2]))
                            {
                                CheckPanchakPada(MuhurtaArray[i].Nakshatra[g], MuhurtaArray[i].Nakshatra[2], (byte)(g), i);
                            }
                            Curr_Rasi = MuhurtaArray[i].Nakshatra[2];
                            Curr_Nak = MuhurtaArray[i].Nakshatra[g];
                        }
                    }
                }

                if (mmSpecialCheck[19] != 4) { NripChakraPoints(); }
            }
        }

        /// <summary>
        /// Runs only when bytes 20 and 15 are not 4; at each change of the moon's star it marks a
        /// window of one thirtieth of a day on each side of the change, adding cut entries at both
        /// window edges.
        /// </summary>
        private void MarkNakshatraGandaant()
        {
            double begGanda, endGanda;

            //Greater than or equal to 3 G
            if ((mmSpecialCheck[20] != 4) && (mmSpecialCheck[15] != 4))
            {
                byte curr_Nak = MuhurtaArray[0].Nakshatra[2];
                endGanda = 0;
                begGanda = 0;
                awt = 1;

                for (int k = 1; k <= Cntr; k++)
                {
                    if (curr_Nak != MuhurtaArray[k].Nakshatra[2])
                    {
                        // Find Padanta as well
                        if ((curr_Nak + 1) % 9 == 0)
                        {
                            // Only stars for which (curr_Nak + 1) % 9 == 0, that is 8, 17 and 26,
                            // get a window; for 8 the entries are flagged with 9. The window is
                            // centred on the last entry of the old star.
                            begGanda = (MuhurtaArray[k - 1].MuDayNum) - (1.0 / 30);
                            endGanda = (MuhurtaArray[k - 1].MuDayNum) + (1.0 / 30);
                            awt = k - 1;
                            while ((begGanda < MuhurtaArray[awt].MuDayNum) && (awt > 0)) { awt--; }
                            awt++;

                            // A start cut is added only when the entry found lies after the window
                            // start and is not the last entry; awt++ then steps back onto that
                            // entry.
                            if ((MuhurtaArray[awt].MuDayNum > begGanda) && (awt < Cntr))
                            {
                                MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                                MuhurtaArray[awt].MuDayNum = begGanda;
                                Cntr++;
                                awt++;
                            }

                            // Flags entries inside the window, stopping at the window end or at
                            // Cntr.
                            while ((MuhurtaArray[awt].MuDayNum < endGanda) && (awt < Cntr))
                            {
                                MuhurtaArray[awt].NakshatraGandaant = (byte)(curr_Nak + 1);
                                awt++;
                            }

                            // An end cut is added when the window end falls between two entries;
                            // it carries the flag itself, so the flagged stretch ends exactly at
                            // endGanda.
                            if ((MuhurtaArray[awt].MuDayNum > endGanda) && MuhurtaArray[awt - 1].MuDayNum < endGanda)
                            {
                                MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                                MuhurtaArray[awt].MuDayNum = endGanda;
                                MuhurtaArray[awt].NakshatraGandaant = (byte)(curr_Nak + 1);
                                Cntr++;
                            }
                            // k++ steps past the row added by the start cut before the next star
                            // is read from index k.
                            k++;
                        }
                        curr_Nak = MuhurtaArray[k].Nakshatra[2];
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when bytes 20 and 16 are not 4; same window-and-cut scheme as the star
        /// Gandaant, driven by tithi changes.
        /// </summary>
        private void MarkTithiGandaant()
        {
            double begGanda, endGanda;

            //Greater than or equal to 1.5 G
            if ((mmSpecialCheck[20] != 4) && (mmSpecialCheck[16] != 4))
            {
                byte curr_Tithi = MuhurtaArray[0].Tithi;
                endGanda = 0;
                begGanda = 0;
                awt = 1;

                for (int k = 1; k <= Cntr; k++)
                {
                    if (curr_Tithi != MuhurtaArray[k].Tithi)
                    {
                        // Find Tithi Padanta
                        if ((curr_Tithi % 5 == 0))
                        {
                            // Windows open only for tithis divisible by 5, such as 5, 10 and 15,
                            // and span one sixtieth of a day on each side of the last entry of
                            // that tithi.
                            begGanda = (MuhurtaArray[k - 1].MuDayNum) - (1.0 / 60);
                            endGanda = (MuhurtaArray[k - 1].MuDayNum) + (1.0 / 60);
                            awt = k - 1;
                            while ((begGanda < MuhurtaArray[awt].MuDayNum) && (awt > 0)) { awt--; }
                            awt++;

                            // Unlike the star version, the start cut here is not limited to awt <
                            // Cntr.
                            if (MuhurtaArray[awt].MuDayNum > begGanda)
                            {
                                MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                                MuhurtaArray[awt].MuDayNum = begGanda;
                                Cntr++;
                                awt++;
                            }

                            // Like the star version this loop stops at Cntr, so it does not run
                            // past the last entry.
                            while ((MuhurtaArray[awt].MuDayNum < endGanda) && (awt < Cntr))
                            {
                                MuhurtaArray[awt].TithiGandaant = curr_Tithi;
                                awt++;
                            }

                            // The end cut is flagged with the tithi itself, not a 1-based number.
                            if ((MuhurtaArray[awt].MuDayNum > endGanda) && MuhurtaArray[awt - 1].MuDayNum < endGanda)
                            {
                                MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                                MuhurtaArray[awt].MuDayNum = endGanda;
                                MuhurtaArray[awt].TithiGandaant = curr_Tithi;
                                Cntr++;
                            }
                            k++;
                        }
                        curr_Tithi = MuhurtaArray[k].Tithi;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when mmEclipse bytes 4 and 0 are not 4; it maps each eclipse row to entries
        /// and flags whole days around the eclipse with Full_PartialEclipse.
        /// </summary>
        private void MarkSolarEclipses()
        {
            //For Surya Grahan
            if (mmEclipse[4] != 4 && mmEclipse[0] != 4)
            {
                // Rows come back ordered by MuDayNum, which the forward search below relies on,
                // since it restarts at the last index found.
                string s = "SELECT * FROM tblSolarEclipse WHERE MuDayNum BETWEEN " + MuFromDate + " and "
                        + MuToDate + " Order by MuDayNum";
                DataTable dt = DBModule.GetDataTable(s, "Eclipse", true);

                Hashtable hash = new Hashtable(), hash_full = new Hashtable(), hash_ef = new Hashtable();
                int i3 = 0, fullPart = -1, frst, currDay = 0, end1 = 0, end2 = 0, prev1 = 0;
                int w = 1, x, y;
                byte z;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each eclipse stores its start index (first entry at or after Tmin), then its
                    // end index (first entry at or after Tmax), under consecutive keys, so while
                    // both searches find an entry, even keys are starts and odd keys are ends.
                    for (int j = prev1; j <= Cntr; j++)
                    {
                        // Start of Grahan
                        if (MuhurtaArray[j].MuDayNum >= Convert.ToDouble(dt.Rows[i]["Tmin"]))
                        {
                            hash.Add(i3, j);
                            hash_full.Add(i3, Convert.ToInt32(dt.Rows[i]["Grahantype"]));
                            hash_ef.Add(i3, Convert.ToInt32(dt.Rows[i]["SunMoon"]));
                            i3++;
                            prev1 = j;
                            break;
                        }
                    }
                    for (frst = prev1; frst <= Cntr; frst++)
                    {
                        // Now for end of Grahan
                        if (MuhurtaArray[frst].MuDayNum >= Convert.ToDouble(dt.Rows[i]["Tmax"]))
                        {
                            hash.Add(i3, frst);
                            hash_full.Add(i3, Convert.ToInt32(dt.Rows[i]["Grahantype"]));
                            hash_ef.Add(i3, Convert.ToInt32(dt.Rows[i]["SunMoon"]));
                            i3++;
                            prev1 = frst;
                            break;
                        }
                    }
                }
                for (x = 0; x < i3; x++)
                {
                    prev1 = Convert.ToInt32(hash[x]);
                    z = MuhurtaArray[prev1].Vaar;
                    Convert.ToByte(hash_full[x]);
                    // fullPart holds the row's SunMoon value; 1 selects the mmEclipse[1] settings,
                    // any other value selects mmEclipse[2].
                    fullPart = Convert.ToInt32(hash_ef[x]);

                    {
                        // Flags the rest of the eclipse day only when fullPart is 1, and always
                        // records in end1 the first entry of the next day; the backward loop below
                        // does the same towards end2, the last entry of the day before.
                        for (y = prev1 + 1; y <= Cntr; y++)
                        {
                            //Eclipse starts on this day
                            if (z == MuhurtaArray[y].Vaar) { if (fullPart == 1) { MuhurtaArray[y].Full_PartialEclipse = 1; } }
                            else { end1 = y; break; }
                        }
                        for (currDay = prev1; currDay >= 0; currDay--)
                        {
                            //Eclipse starts on this day
                            if (z == MuhurtaArray[currDay].Vaar) { if (fullPart == 1) { MuhurtaArray[currDay].Full_PartialEclipse = 1; } }
                            else { end2 = currDay; break; }
                        }
                    }

                    //End of Grahan
                    if (x > 0 && (x % 2) > 0)
                    {
                        // For an end point the setting gives the number of days after the eclipse
                        // to flag: 1 gives 0, 2 gives 1, 3 or 4 gives 3; any other value keeps w
                        // from the previous point, starting at 1.
                        if (fullPart == 1)
                        {
                            // Surya Grahan Moksha
                            if (mmEclipse[1] == 1) { w = 0; } // Same day
                            else if (mmEclipse[1] == 2) { w = 1; } // Day After
                            else if (mmEclipse[1] == 3 || mmEclipse[1] == 4) { w = 3; } // Days After
                        }
                        else
                        {
                            // Chandra Grahan Moksha
                            if (mmEclipse[2] == 1) { w = 0; } // Same day
                            else if (mmEclipse[2] == 2) { w = 1; } // Day After
                            else if (mmEclipse[2] == 3 || mmEclipse[2] == 4) { w = 3; } // Days After
                        }

                        z = MuhurtaArray[prev1].Vaar;
                        // Each round moves z forward one weekday and flags the consecutive entries
                        // of that day from end1, leaving end1 on the first entry of the day after.
                        for (int i2 = 0; i2 < w; i2++)
                        {
                            z = (byte)((z + 1) % 7);
                            for (int j = end1; j <= Cntr; j++)
                            {
                                if (z == MuhurtaArray[j].Vaar) { MuhurtaArray[j].Full_PartialEclipse = 1; }
                                else { end1 = j; break; }
                            }
                        }
                    }
                    else
                    {
                        if (fullPart == 1)
                        {
                            // Surya Grahan prarambh
                            if (mmEclipse[1] == 1) { w = 0; } // Same day
                            else if (mmEclipse[1] == 2 || mmEclipse[1] == 3) { w = 1; } // Day Before
                            else if (mmEclipse[1] == 4) { w = 3; } // Days before
                        }
                        else
                        {
                            // Chandra Grahan prarambh
                            if (mmEclipse[2] == 1) { w = 0; } // Same day
                            else if (mmEclipse[2] == 2 || mmEclipse[2] == 3) { w = 1; } // Day Before
                            else if (mmEclipse[2] == 4) { w = 3; } // Days before
                        }

                        // For a start point the setting gives the days before: 1 gives 0, 2 or 3
                        // gives 1, 4 gives 3.
                        z = MuhurtaArray[prev1].Vaar;
                        for (int i2 = 0; i2 < w; i2++)
                        {
                            // Adding 6 mod 7 steps back one weekday, and the walk from end2 flags
                            // that earlier day; these rounds flag days whatever the fullPart
                            // value.
                            z = (byte)((z + 6) % 7);
                            for (currDay = end2; currDay >= 0; currDay--)
                            {
                                if (z == MuhurtaArray[currDay].Vaar) { MuhurtaArray[currDay].Full_PartialEclipse = 1; }
                                else { end2 = currDay; break; }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when mmEclipse bytes 4 and 3 are not 4; reads lunar eclipse rows whose
        /// IsNakGrahan is 1 for the date range.
        /// </summary>
        private void MarkNakshatraGrahan()
        {
            //For Nakshtra Grahan
            if (mmEclipse[4] != 4 && mmEclipse[3] != 4)
            {
                string v = "SELECT * FROM tblLunarEclipse WHERE MuDayNum BETWEEN " + MuFromDate
                        + " and " + MuToDate + " AND IsNakGrahan =1 Order by MuDayNum";
                DataTable dt = DBModule.GetDataTable(v, "Eclipse", true);

                Hashtable hash = new Hashtable(), hash2 = new Hashtable();
                int i3 = 0, prev1;
                byte NakNum;
                int currDay;

                prev1 = 0;
                int k;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Same start and end search as the solar pass, recording for each point the
                    // eclipse's NakshatraBeg star.
                    for (int j2 = prev1; j2 <= Cntr; j2++)
                    {
                        if (MuhurtaArray[j2].MuDayNum >= Convert.ToDouble(dt.Rows[i]["Tmin"]))
                        {
                            hash.Add(i3, j2);
                            hash2.Add(i3, Convert.ToInt32(dt.Rows[i]["NakshatraBeg"]));
                            i3++;
                            prev1 = j2;
                            break;
                        }
                    }
                    
                    for (k = prev1; k <= Cntr; k++)
                    {
                        if (MuhurtaArray[k].MuDayNum >= Convert.ToDouble(dt.Rows[i]["Tmax"]))
                        {
                            hash.Add(i3, k);
                            hash2.Add(i3, Convert.ToInt32(dt.Rows[i]["NakshatraBeg"]));
                            i3++;
                            prev1 = k;
                            break;
                        }
                    }
                }

                // Every stored start and end point is processed the same way.
                for (k = 0; k < i3; k++)
                {
                    prev1 = Convert.ToInt32(hash[k]);
                    NakNum = Convert.ToByte(hash2[k]);
                    // Flags entries after the point, not the point itself, while the moon's star
                    // still equals NakshatraBeg, stopping at the first other star.
                    for (currDay = prev1 + 1; currDay <= Cntr; currDay++)
                    {
                        if (NakNum != MuhurtaArray[currDay].Nakshatra[2]) { break; }
                        MuhurtaArray[currDay].EclipseNakshatra = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Flags Paksh13Day on entries lying between the sunrises after two successive paksha ends
        /// that are 13 days apart; runs only when bytes 20 and 5 are not 4.
        /// </summary>
        private void MarkThirteenDayPaksha()
        {
            //13 Days Paksha
            if ((mmSpecialCheck[20] != 4) && (mmSpecialCheck[5] != 4))
            {
                DataTable rstable;
                double SunSetMPrev, SunSetM;
                int i;
                double sunr2, diff;

                // Both bounds come from Astro.SunRise, despite the SunSet names.
                SunSetMPrev = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                SunSetM = Astro.SunRise(MuhurtaArray[Cntr].MuDayNum);
                // TithiChanges returns rows with TD and TString for the tithi changes in the span,
                // starting from the first entry's tithi.
                rstable = TithiChanges(SunSetMPrev, SunSetM, (int)MuhurtaArray[0].Tithi);

                if (rstable.Rows.Count > 1) { Convert.ToByte(rstable.Rows[1]["TDDayOfWeek"]); }

                //Don't start with 1 AM sunrise
                SunSetMPrev = Astro.SunRise(Convert.ToDouble(rstable.Rows[0]["TD"]) + 1.5);

                for (i = 1; i < rstable.Rows.Count; i++)
                {
                    // A paksha boundary is a row whose TString % 15 is 1 following one whose value
                    // % 15 is 0, such as 15 followed by 16.
                    if (Convert.ToInt32(rstable.Rows[i]["TString"]) % 15 == 1 &&
                            Convert.ToInt32(rstable.Rows[i - 1]["TString"]) % 15 == 0)
                    {
                        sunr2 = Astro.SunRise(Convert.ToDouble(rstable.Rows[i - 1]["TD"]) + 1.5);
                        // diff is the whole-day gap between this boundary's sunrise and the
                        // previous one; for example 113.27 - 100.25 rounds to 13.
                        diff = Math.Round(sunr2 - SunSetMPrev);

                        // Only a 13-day paksha flags entries, inclusive at both ends of the span.
                        if (diff == 13)
                        {
                            for (int j = 0; j <= Cntr; j++)
                            {
                                if (MuhurtaArray[j].MuDayNum >= SunSetMPrev
                                    && MuhurtaArray[j].MuDayNum <= sunr2) { MuhurtaArray[j].Paksh13Day = 1; }
                            }
                        }
                        // The reference moves on at every boundary, so each paksha is measured
                        // from the end of the one before.
                        SunSetMPrev = sunr2;
                    }
                }
            }
        }

        /// <summary>
        /// Sets a yuti flag for each of Mars, Saturn, Rahu and Ketu whose star equals the moon's
        /// star.
        /// </summary>
        private void MarkMoonYuti(byte marsNak, byte satNak, byte rahuNak, byte ketuNak, byte moonNak, byte rasi, int index)
        {
            // The rasi becomes 1-based, so index 0 becomes 1; rasis 2 to 6 then return with no
            // flag set, and 1 and 7 to 12 are checked.
            rasi++;
            if (rasi == 2 || rasi == 4 || (rasi == 5 || rasi == 3 || rasi == 6)) { return; }

            if (marsNak == moonNak) { MuhurtaArray[index].MarsYuti = 1; }
            if (satNak == moonNak) { MuhurtaArray[index].SatYuti = 1; }
            if (rahuNak == moonNak) { MuhurtaArray[index].RahuYuti = 1; }
            if (ketuNak == moonNak) { MuhurtaArray[index].KetuYuti = 1; }
        }

        /// <summary>
        /// Byte 4 of mmVivahSpecial gates both Vivah screens; byte 2 runs Panchak Shalaka for every
        /// entry and byte 3 runs MarkVivahRekhas.
        /// </summary>
        private void MarkVivahSpecials()
        {
            //Vivah special Moments
            if (mmVivahSpecial[4] != 4)
            {
                if (mmVivahSpecial[2] != 4)
                {
                    for (int i = 0; i <= Cntr; i++)
                    {
                        MarkPanchakShalaka(MuhurtaArray[i].Nakshatra[1], MuhurtaArray[i].Nakshatra[3], MuhurtaArray[i].Nakshatra[7],
                            MuhurtaArray[i].Nakshatra[8], MuhurtaArray[i].Nakshatra[9], MuhurtaArray[i].Nakshatra[2], i);
                    }
                }

                // Drop Shalaka Yoga
                if (mmVivahSpecial[3] != 4) { MarkVivahRekhas(); }
            }
        }

        //Panchak Shalaka
        private void MarkPanchakShalaka(byte sunNak, byte marsNak, byte satNak, byte rahuNak, byte ketuNak, byte moonNak, int index)
        {
            // The 28-entry table is indexed by moonNak + 1, so moonNak must lie between 0 and 26;
            // the value found, less one, is the vedh star compared with each planet's star.
            byte[] bt = new byte[]{0, 11, 17, 16, 0, 21, 20, 19, 18, 23, 22, 1, 27, 26, 25, 24, 3, 2, 8, 7, 6, 5, 10, 9,
                15, 14, 13, 12};
            byte vedhNak = (byte)(bt[moonNak + 1] - 1);

            // Each planet whose star equals the vedh star gets its own flag on the entry; several
            // flags can be set at once.
            if (sunNak == vedhNak) { MuhurtaArray[index].PanchShalaka_SunVedh = 1; }
            if (marsNak == vedhNak) { MuhurtaArray[index].PanchShalaka_MarsVedh = 1; }
            if (satNak == vedhNak) { MuhurtaArray[index].PanchShalaka_SatVedh = 1; }
            if (rahuNak == vedhNak) { MuhurtaArray[index].PanchShalaka_RahuVedh = 1; }
            if (ketuNak == vedhNak) { MuhurtaArray[index].PanchShalaka_KetuVedh = 1; }
        }

        // Marana Moola Panchak
        private void MarkMaranaMoolaPanchak(byte sunNak, byte marsNak, byte satNak, byte rahuNak, byte ketuNak, byte moonNak, int index)
        {
            // Same lookup scheme as Panchak Shalaka but with a separate 28-entry table and
            // separate flags.
            byte[] bt = new byte[]{0, 11, 10, 22, 0, 21, 20, 19, 18, 17, 2, 1, 27, 26, 25, 24, 23, 9, 8, 7, 6, 5, 3, 16,
                15, 14, 13, 12};
            byte vedhNak = (byte)(bt[moonNak + 1] - 1);

            if (sunNak == vedhNak) { MuhurtaArray[index].SunVedh = 1; }
            if (marsNak == vedhNak) { MuhurtaArray[index].MarsVedh = 1; }
            if (satNak == vedhNak) { MuhurtaArray[index].SatVedh = 1; }
            if (rahuNak == vedhNak) { MuhurtaArray[index].RahuVedh = 1; }
            if (ketuNak == vedhNak) { MuhurtaArray[index].KetuVedh = 1; }
        }

        /// <summary>
        /// Panchak Pada Steps
        /// </summary>
        /// <param name="planetNak"></param>
        /// <param name="curr_Nak"></param>
        /// <param name="nakSeq"></param>
        /// <param name="index"></param>
        private void CheckPanchakPada(byte planetNak, byte curr_Nak, byte nakSeq, int index)
        {
            // nakSeq is the Nakshatra index of the planet being tested, 4, 5 or 6 as passed by the
            // Panchak pada loop, and goes on to ChoughdyakNone unchanged.
            byte[] bt = new byte[]{0, 11, 17, 16, 0, 21, 20, 19, 18, 23, 22, 1, 27, 26, 25, 24, 3, 2, 8, 7, 6, 5, 10, 9,
                15, 14, 13, 12};
            // Same lookup as the Panchak Shalaka table; a match passes on to
            // ChoughdyakNone.
            byte vedhNak = (byte)(bt[curr_Nak + 1] - 1);
            if (planetNak == vedhNak) { ChoughdyakNone(nakSeq, planetNak, curr_Nak, index); }
        }
    }
}

/*
 * Builds a DataTable of daily time windows for one date and place. The inputs are parsed into the
 * shared GlobalFunction.ActiveSet, and its TOB is moved to sunrise. Rows are then added for three
 * day-part windows, 24 hourly segments, 16 day and night slots, up to seventeen Muhurat spans, an
 * AbMu row and AgniVas rows. Each Muhurat span is picked by FindNakshatraSpan or FindTithiSpan
 * from per-weekday lookup lists, sometimes narrowed by RefineSpanByTithi, and written by
 * AddMuhuratRow. Times are held either as day numbers (dw, tw) or as hour numbers from TimeNum,
 * and FormatClockTime turns them into text.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Rows share five columns: SName is the row label, Type is a slot number or 0, SVal is a
        /// slot value, STime is a start time and BVal is an end time. Which columns are filled
        /// depends on the row kind.
        /// </summary>
        public DataTable CallPanchMuhuratDetailsForWebApp(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            Hashtable agn = new Hashtable();
            string sCaption = String.Empty;
            string Ag = string.Empty;

            Astronomy Astro = new Astronomy();
            // GlobalFunction settings are static and shared, so they are set here before any
            // Astronomy calculation runs.
            if (GlobalFunction.SetDBPath == null)
                GlobalFunction.SetDBPath = "D:\\AstroApplications\\BoomiPujaMuhurat\\data\\database\\13080";
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)Astro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            short ypd;
            SetClass v = new SetClass();
            v.DOB.StrToDtType(DOB);
            v.TOB.StrToTmType(TOB);
            v.Latitude.StrToLatLongType(Latitude);
            v.Longitude.StrToLatLongType(Longitude);
            v.Zone.StrToLatLongType(Zone);
            v.TCor = TCor;
            // ActiveSet is replaced as a whole. The following lines then overwrite its TOB with
            // the sunrise time, so everything after this works from sunrise rather than from the
            // TOB that was passed in. SetAstroData runs only after that change.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = v;
            double dw = Astro.SunRise(Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            GlobalFunction.ActiveSet.TOB.NumToTimeType(dw);
            Astro.SetAstroData();
            GlobalFunction.OptCalculationMode = false;
            short[] ia = new short[] { 2, 7, 1, 6, 4, 5, 3, 2 };
            double rn2 = 0, rn1 = 0;
            double rk1 = 0, rk2 = 0;
            double yog1 = 0, yog2 = 0;
            // tw is the upper bound for every Muhurat span: a span that runs past it is cut back
            // to it.
            double tw = Astro.SunRise(dw + 1.5);
            double sa = Astro.SunSet(dw);
            // sd is the daylight length in TimeNum units. One eighth of it is the width of each
            // RaHu, GulIk and YamKi window.
            double sd = Astro.TimeNum(sa) - Astro.TimeNum(dw);

            // The weekday index is cast to short, which truncates, so it falls in 1..7. For
            // example, a Modulo result of 3.4 gives (short)4.4 = 4. The ia table has a slot at
            // index 7 for this reason; index 0 is never used here.
            ypd = (short)(Astronomy.Modulo(dw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d) + 1d);
            // Worked example with sd = 12 and ypd = 1: ia[1] = 7, so RaHu starts 7 × 1.5 = 10.5
            // hours after sunrise and ends 1.5 hours later.
            rn1 = sd / 8d * ia[ypd] + Astro.TimeNum(dw);
            rn2 = rn1 + sd / 8d;
            // With ypd = 1, GulIk starts (7 − 1) × 1.5 = 9 hours after sunrise. YamKi uses (12 −
            // 1) % 7 = 4, so it starts 6 hours after sunrise.
            yog1 = sd / 8d * (7 - ypd) + Astro.TimeNum(dw);
            yog2 = yog1 + sd / 8d;
            rk1 = sd / 8d * ((12 - ypd) % 7) + Astro.TimeNum(dw);
            rk2 = rk1 + sd / 8d;

            DataTable dtbl;
            dtbl = new DataTable();
            var dc = dtbl.Columns;
            dc.AddRange(new DataColumn[] { new DataColumn("SName", typeof(string)), new DataColumn("Type", typeof(int)), new DataColumn("SVal", typeof(string)), new DataColumn("STime", typeof(string)), new DataColumn("BVal", typeof(string)) });

            int J1 = 0;
            sCaption += "<div align='center'><strong><u><font size='2' >  </font></u></strong></div>";
            // Any exception is caught and ignored below, so the caller gets whatever rows were
            // added before the failure, possibly none.
            try
            {
                string AgEnd;
                FormatClockTime(rn1, out Ag);
                FormatClockTime(rn2, out AgEnd);
                dtbl.Rows.Add("RaHu", 0, string.Empty, Ag, AgEnd);

                FormatClockTime(yog1, out Ag);
                FormatClockTime(yog2, out AgEnd);
                dtbl.Rows.Add("GulIk", 0, string.Empty, Ag, AgEnd);

                FormatClockTime(rk1, out Ag);
                FormatClockTime(rk2, out AgEnd);
                dtbl.Rows.Add("YamKi", 0, string.Empty, Ag, AgEnd);

                ////////////////// HOURLY SEGMENTS //////////////////
                int KC;
                Teva Teva = new Teva();
                double dT0 = Astro.TimeNum(dw);
                double dTim = dT0;
                ypd = (short)(Astronomy.Modulo(dw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d) + 1d);
                // dTim equals dT0 at this point, so dd is (24) / 24 = 1. Each of the 24 segments
                // is therefore exactly one hour, counted from sunrise.
                double dd = (dTim + 24d - dT0) / 24d;

                for (KC = 1; KC <= 24; KC++)
                {
                    J1 = KC;
                    // Each hour advances the weekday-based value by 5 modulo 7, and 0 is mapped to
                    // 7, keeping it in 1..7. With ypd = 1 the values run 1, 6, 4 (because 11 mod 7
                    // = 4), and so on. Only the end time of each segment is stored, in BVal.
                    J1 = (int)Astronomy.Modulo((double)(ypd + 5 * (J1 - 1)), 7d);
                    if (J1 == 0)
                        J1 = 7;

                    dT0 += dd;
                    FormatClockTime(dT0, out Ag);
                    dtbl.Rows.Add("CA_" + KC, KC, J1, string.Empty, Ag);
                }

                ////////////////// GENERATE CHOGADIYA //////////////////
                dT0 = Astro.TimeNum(dw);
                double sunsetNum = Astro.TimeNum(Astro.SunSet(dw));
                dTim = dT0;
                ypd = (short)Astronomy.Modulo(dw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                int step = 0;
                for (int period = 0; period < 2; period++)
                {
                    if (period == 0)
                    {
                        // The day is split into 8 equal parts between sunrise and sunset, with a
                        // step of 5. The night uses 8 parts of the 24 − daylight hours, with a
                        // step of 4.
                        dd = (sunsetNum - dT0) / 8d;
                        step = 5;
                    }
                    else
                    {
                        dd = (dTim + 24d - sunsetNum) / 8d;
                        dT0 = sunsetNum;
                        step = 4;
                        // The night sequence starts three back from the day's ypd; 0 is mapped to
                        // 7. For example, ypd = 5 gives 2.
                        ypd = (short)Astronomy.Modulo((double)(ypd - 3), 7d);
                        if (ypd == 0)
                            ypd = 7;
                    }

                    for (int slot = 1; slot <= 8; slot++)
                    {
                        J1 = slot;
                        dT0 += dd;
                        J1 = (short)Astronomy.Modulo((double)(ypd + step * (J1 - 1)), 7d);
                        if (J1 == 0)
                            J1 = 7;
                        FormatClockTime(dT0, out Ag);
                        // Night slots are numbered 9..16, following day slots 1..8, so both SName
                        // and Type run CH_1..CH_16.
                        dtbl.Rows.Add("CH_" + (slot + period * 8), slot + period * 8, J1, string.Empty, Ag);
                    }
                }

                ////////////////// MUHURAT SPANS //////////////////
                double hourOffset = BdltoDou(ref dw);
                double sunLong = Astro.CalcDegreePanchang(1, dw);
                double moonLong = Astro.CalcDegreePanchang(2, dw);
                // This ypd is in 0..6 and serves as the row index into the seven per-day lookup
                // lists passed to the Find methods.
                ypd = (short)Astronomy.Modulo(dw + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
                double nextSunLong = Astro.CalcDegreePanchang(1, tw);
                double nextMoonLong = Astro.CalcDegreePanchang(2, tw);
                // The moon longitude is split into 27 parts of 40/3 degrees, giving an index
                // 0..26. For example, 100° × 3 / 40 = 7.5, which floors to 7.
                int nak1 = (short)Math.Floor(Astronomy.Modulo(moonLong, 360d) * 3d / 40d);
                int nak2 = (int)Math.Floor(Astronomy.Modulo(nextMoonLong, 360d) * 3d / 40d);
                // The moon−sun angle is split into 30 parts of 12°. Division by 15 gives paksha 0
                // or 1, and the remainder is tithi 0..14. For example, 200° / 12 = 16.67 floors to
                // 16, giving paksha 1 and tithi 1.
                short tithi1 = (short)Math.Floor(Astronomy.Modulo(moonLong - sunLong, 360d) / 12d);
                short paksha1 = (short)(tithi1 / 15);
                tithi1 %= 15;
                short tithi2 = (short)Math.Floor(Astronomy.Modulo(nextMoonLong - nextSunLong, 360d) / 12d);
                short paksha2 = (short)(tithi2 / 15);
                tithi2 %= 15;

                double dtm, ndv;

                // endStep 2 makes a span that starts at sunrise run to the end of the following
                // segment rather than the current one. It applies only for the listed pairs of
                // weekDay and nak1.
                int endStep = (weekDay == 0 && nak1 == 11) || (weekDay == 1 && nak1 == 3) || (weekDay == 3 && (nak1 == 2 || nak1 == 3)) || (weekDay == 4 && (nak1 == 6 || nak1 == 26)) || (weekDay == 5 && nak1 == 26) ? 2 : 1;
                FindNakshatraSpan(
                    new int[][] { new[] { 12, 18, 11, 20, 25, 7, 0 }, new[] { 21, 3, 4, 7, 16 }, new[] { 0, 25, 2, 8 }, new[] { 3, 16, 12, 2, 4 }, new[] { 26, 16, 0, 6, 7 }, new[] { 26, 16, 0, 6, 21 }, new[] { 21, 3, 14 } },
                    new int[][] { new[] { 13, 19, 12, 21, 26, 8, 1 }, new[] { 22, 4, 5, 8, 17 }, new[] { 1, 26, 3, 9 }, new[] { 4, 17, 13, 3, 5 }, new[] { 0, 17, 1, 7, 8 }, new[] { 0, 17, 1, 7, 22 }, new[] { 22, 4, 15 } },
                    ypd, nak1, nak2, dw, tw, endStep, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat01", dtm, ndv, dw, hourOffset);

                FindTithiSpan(
                    new int[][] { new[] { 2, 7, 12 }, new[] { 0, 5, 10 }, new[] { 2, 7, 12 }, new[] { 1, 6, 11 }, new[] { 4, 9, 14 }, new[] { 0, 5, 10 }, new[] { 3, 8, 13 } },
                    new int[][] { new[] { 1, 6, 11 }, new[] { 14, 4, 9 }, new[] { 1, 6, 11 }, new[] { 0, 5, 10 }, new[] { 3, 8, 13 }, new[] { 14, 4, 9 }, new[] { 2, 7, 12 } },
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat02", dtm, ndv, dw, hourOffset);

                FindTithiSpan(
                    new int[][] { new[] { 4, 9, 14 }, new[] { 4, 9, 14 }, new[] { 1, 6, 11 }, new[] { 0, 5, 10 }, new[] { 2, 7, 12 }, new[] { 3, 8, 13 }, new[] { 0, 5, 10 } },
                    new int[][] { new[] { 3, 8, 13 }, new[] { 3, 8, 13 }, new[] { 0, 5, 10 }, new[] { 14, 4, 9 }, new[] { 1, 6, 11 }, new[] { 2, 7, 12 }, new[] { 14, 4, 9 } },
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat03", dtm, ndv, dw, hourOffset);

                // These lists apply only on day indexes 0, 2 and 6. Each nakCross entry is the
                // matching nakList entry plus one, which is the form the two-step branch of
                // FindNakshatraSpan compares against nak2.
                int[] nakList = new[] { 2, 6, 11, 15, 20, 24 };
                int[] nakCross = new[] { 3, 7, 12, 16, 21, 25 };
                FindNakshatraSpan(
                    new int[][] { nakList, null, nakList, null, null, null, nakList },
                    new int[][] { nakCross, null, nakCross, null, null, null, nakCross },
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                RefineSpanByTithi(Astro, ref dtm, ref ndv);
                AddMuhuratRow(dtbl, "Muhurat04", dtm, ndv, dw, hourOffset);

                nakList = new[] { 4, 13, 22 };
                nakCross = new[] { 5, 14, 23 };
                FindNakshatraSpan(
                    new int[][] { nakList, null, nakList, null, null, null, nakList },
                    new int[][] { nakCross, null, nakCross, null, null, null, nakCross },
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                RefineSpanByTithi(Astro, ref dtm, ref ndv);
                AddMuhuratRow(dtbl, "Muhurat05", dtm, ndv, dw, hourOffset);

                // PerDay turns one value per weekday into one-element lists. A value of −1 means
                // no match on that day.
                FindNakshatraSpan(PerDay(12, 4, 0, 16, 7, 26, 3), PerDay(13, 5, 1, 17, 8, 0, 4),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat06", dtm, ndv, dw, hourOffset);

                FindNakshatraSpan(PerDay(7, -1, -1, -1, -1, -1, -1), PerDay(8, -1, -1, -1, -1, -1, -1),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat07", dtm, ndv, dw, hourOffset);

                FindNakshatraSpan(PerDay(-1, -1, -1, -1, 7, -1, -1), PerDay(-1, -1, -1, -1, 8, -1, -1),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat08", dtm, ndv, dw, hourOffset);

                // Only day indexes 2 and 6 have lists here. FindTithiSpan checks the cross lists
                // against tithi1, which is why tithiCross holds values one below tithiList.
                int[] tithiList = new[] { 3, 8, 13 };
                int[] tithiCross = new[] { 2, 7, 12 };
                FindTithiSpan(
                    new int[][] { null, null, tithiList, null, null, null, tithiList },
                    new int[][] { null, null, tithiCross, null, null, null, tithiCross },
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat09", dtm, ndv, dw, hourOffset);

                FindNakshatraSpan(PerDay(26, 12, 7, 3, 14, 11, 18), PerDay(0, 13, 8, 4, 15, 12, 19),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat10", dtm, ndv, dw, hourOffset);

                FindTithiSpan(
                    new int[][] { new[] { 0, 5, 10 }, new[] { 1, 6, 11 }, new[] { 0, 5, 10 }, new[] { 2, 7, 12 }, new[] { 3, 8, 13 }, new[] { 1, 6, 11 }, new[] { 4, 9, 14 } },
                    new int[][] { new[] { 14, 4, 9 }, new[] { 0, 5, 10 }, new[] { 14, 4, 9 }, new[] { 1, 6, 11 }, new[] { 2, 7, 12 }, new[] { 0, 5, 10 }, new[] { 3, 8, 13 } },
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat11", dtm, ndv, dw, hourOffset);

                FindNakshatraSpan(PerDay(1, 5, 9, 13, 17, -1, 24), PerDay(2, 6, 10, 14, 18, -1, 25),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat12", dtm, ndv, dw, hourOffset);

                FindTithiSpan(PerDay(11, 10, 4, 2, 5, 7, 8), PerDay(10, 9, 3, 1, 4, 6, 7),
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat13", dtm, ndv, dw, hourOffset);

                FindTithiSpan(PerDay(4, 5, 6, 7, 8, 9, 10), PerDay(3, 4, 5, 6, 7, 8, 9),
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat14", dtm, ndv, dw, hourOffset);

                FindTithiSpan(PerDay(11, 5, 6, 7, 8, 9, 10), PerDay(10, 4, 5, 6, 7, 8, 9),
                    ypd, tithi1, paksha1, tithi2, paksha2, dw, tw, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat15", dtm, ndv, dw, hourOffset);

                FindNakshatraSpan(PerDay(9, 15, 5, 18, 2, 3, 12), PerDay(10, 16, 6, 19, 3, 4, 13),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat16", dtm, ndv, dw, hourOffset);

                FindNakshatraSpan(PerDay(18, 21, 25, 2, 6, 10, 14), PerDay(19, 22, 26, 3, 7, 11, 15),
                    ypd, nak1, nak2, dw, tw, 1, out dtm, out ndv);
                AddMuhuratRow(dtbl, "Muhurat17", dtm, ndv, dw, hourOffset);

                double a2 = 0, a1 = 0;
                double a3 = 0, a4 = 0;
                // a2 is written as the start time and a1 as the end time; a3 and a4 are not used
                // in the table.
                CallAbhijitMuhurat(GlobalFunction.ActiveSet.DOB, out a2, out a1, out a3, out a4);
                FormatClockTime(a2, out Ag);
                FormatClockTime(a1, out AgEnd);
                dtbl.Rows.Add("AbMu", 0, string.Empty, Ag, AgEnd);

                Hashtable agniTimes, agniPlaces;
                short agniCount = 0;
                CallAgnivaas(GlobalFunction.ActiveSet.DOB, out agniTimes, out agniPlaces, out agniCount);
                // agniTimes is read by integer keys 0..Count−1. Only entries with a positive time
                // become rows, with the key as Type and the place number in SVal.
                for (int i = 0; i < agniTimes.Count; i++)
                {
                    if (Convert.ToDouble(agniTimes[i]) > 0d)
                    {
                        FormatClockTime(Convert.ToDouble(agniTimes[i]), out Ag);
                        dtbl.Rows.Add("AgniVas", i, Convert.ToInt16(agniPlaces[i]), string.Empty, Ag);
                    }
                }
            }
            catch (Exception)
            {
            }

            return dtbl;
        }

        private static int[][] PerDay(params int[] values)
        {
            // Keeps one slot per argument, so the result's index matches the weekday position of
            // each value.
            int[][] lists = new int[values.Length][];
            for (int i = 0; i < values.Length; i++)
                lists[i] = values[i] < 0 ? null : new[] { values[i] };
            return lists;
        }

        private static bool IsListedForDay(int[][] dayLists, int day, int value)
        {
            // A null table, an out-of-range day or a null entry all count as "not listed", so a
            // missing day simply yields no span.
            if (dayLists == null || day < 0 || day >= dayLists.Length || dayLists[day] == null)
                return false;
            return Array.IndexOf(dayLists[day], value) >= 0;
        }

        private void FindNakshatraSpan(int[][] startLists, int[][] crossLists, short ypd, int nak1, int nak2, double dw, double tw, int endStep, out double dtm, out double ndv)
        {
            double ntm;
            dtm = 0d;
            ndv = 0d;
            // First case: the sunrise segment is listed. The span starts at dw and ends where
            // longitude mode 2 reaches the boundary (nak1 + endStep) × 40/3. For example, nak1 = 7
            // with endStep 1 gives 106.67°. The end is capped at tw.
            if (IsListedForDay(startLists, ypd, nak1))
            {
                dtm = dw;
                ntm = CalculateTransit(dw, (nak1 + endStep) * 40f / 3f, 2, 1);
                ndv = ntm > tw ? tw : ntm;
            }
            else if (IsListedForDay(startLists, ypd, nak2))
            {
                ndv = tw;
                dtm = CalculateTransit(dw, nak2 * 40f / 3f, 2, 1);
            }
            else if ((nak2 - nak1 + 27) % 27 == 2 && IsListedForDay(crossLists, ypd, nak2))
            {
                dtm = CalculateTransit(dw, (nak1 + 1) * 40f / 3f, 2, 1);
                ndv = CalculateTransit(dw, nak2 % 27 * 40f / 3f, 2, 1);
            }
        }

        private void FindTithiSpan(int[][] startLists, int[][] crossLists, short ypd, short tithi1, short paksha1, short tithi2, short paksha2, double dw, double tw, out double dtm, out double ndv)
        {
            double ntm;
            dtm = 0d;
            ndv = 0d;
            // This follows the same three cases as FindNakshatraSpan, using 12° boundaries offset
            // by 15 per paksha. For example, tithi1 = 1 with paksha1 = 1 ends at (2 + 15) × 12 =
            // 204°.
            if (IsListedForDay(startLists, ypd, tithi1))
            {
                dtm = dw;
                ntm = CalculateTransit(dtm, (tithi1 + 1 + paksha1 * 15) * 12, 3, 1);
                ndv = ntm > tw ? tw : ntm;
            }
            else if (IsListedForDay(startLists, ypd, tithi2))
            {
                ntm = CalculateTransit(dw, (tithi2 + paksha2 * 15) * 12, 3, 1);
                // dtm is still 0 here, so it takes ntm whenever the transit result is positive.
                if (dtm < ntm)
                    dtm = ntm;
                ndv = tw;
            }
            else if ((tithi2 - tithi1 + 15) % 15 == 2 && IsListedForDay(crossLists, ypd, tithi1))
            {
                dtm = CalculateTransit(dw, (tithi1 + 1 + paksha1 * 15) * 12, 3, 1);
                ndv = CalculateTransit(dtm, (tithi2 + paksha2 * 15) * 12, 3, 1);
            }
        }

        private void RefineSpanByTithi(Astronomy Astro, ref double dtm, ref double ndv)
        {
            // A zero start means no span was found, so there is nothing to narrow.
            if (dtm == 0d)
                return;

            double ntm;
            double sunL = Astro.CalcDegreePanchang(1, dtm);
            double moonL = Astro.CalcDegreePanchang(2, dtm);
            short tithiS = (short)Math.Floor(Astronomy.Modulo(moonL - sunL, 360d) / 12d);
            short pakshaS = (short)(tithiS / 15);
            tithiS %= 15;
            // If the span begins in tithi 1, 6 or 11, its end is cut back to where that tithi
            // ends, and the start is kept.
            if (tithiS == 1 || tithiS == 6 || tithiS == 11)
            {
                ntm = CalculateTransit(dtm, (tithiS + 1 + pakshaS * 15) * 12, 3, 1);
                if (ndv > ntm)
                    ndv = ntm;
                return;
            }

            sunL = Astro.CalcDegreePanchang(1, ndv);
            moonL = Astro.CalcDegreePanchang(2, ndv);
            short tithiE = (short)Math.Floor(Astronomy.Modulo(moonL - sunL, 360d) / 12d);
            short pakshaE = (short)(tithiE / 15);
            tithiE %= 15;
            // Otherwise, if the span ends in tithi 1, 6 or 11, its start is moved forward to where
            // that tithi begins. The comparison uses the 0..14 values without wrapping across 15.
            if (tithiE == 1 || tithiE == 6 || tithiE == 11)
            {
                ntm = CalculateTransit(dtm, (tithiE + pakshaE * 15) * 12, 3, 1);
                if (dtm < ntm)
                    dtm = ntm;
            }
            else if (tithiE - tithiS == 2)
            {
                // If the span is two lunar days wide and starts in day 0, 5 or 10, it is narrowed
                // to the middle day. When the start is any other day, both ends are reset to zero.
                if (tithiS == 0 || tithiS == 5 || tithiS == 10)
                {
                    dtm = CalculateTransit(dtm, (tithiS + 1 + pakshaS * 15) * 12, 3, 1);
                    ndv = CalculateTransit(dtm, (tithiE + pakshaE * 15) * 12, 3, 1);
                }
                else
                {
                    dtm = 0d;
                    ndv = 0d;
                }
            }
            else
            {
                dtm = 0d;
                ndv = 0d;
            }
        }

        private void AddMuhuratRow(DataTable dtbl, string sName, double dtm, double ndv, double dw, double hourOffset)
        {
            string Ag;
            DataRow dr = dtbl.NewRow();
            dr["SName"] = sName;
            dr["Type"] = 0;
            dr["SVal"] = string.Empty;
            dr["STime"] = string.Empty;
            dr["BVal"] = string.Empty;
            // Offsets are converted from days to hours and shifted by hourOffset. For example, dtm
            // = dw + 0.25 becomes 6 + hourOffset.
            if (dtm > 0d)
            {
                FormatClockTime((dtm - dw) * 24d + hourOffset, out Ag);
                dr["STime"] = Ag;
            }
            // The row is added only when an end time exists. A span with only a start, or with
            // neither, produces no row.
            if (ndv > 0d)
            {
                FormatClockTime((ndv - dw) * 24d + hourOffset, out Ag);
                dr["BVal"] = Ag;
                dtbl.Rows.Add(dr);
            }
        }
    }
}

/*
 * Reads records from the Muhurta database table into DataTables of decoded day values, then uses
 * them with sunrise and sunset times from Astro to split and flag entries of the shared
 * MuhurtaArray list. LoadMuhurtaTable decodes each record's comma-separated Tower field and drops
 * near-identical records. The yoga and MahPaksh markers use the DimYear column to find runs of
 * consecutive records with a chosen value, insert an entry at a computed mark time and flag the
 * entries up to it. MarkChaugharia instead cuts each day and night between sunrise and sunset into
 * eighths. All marking methods read and change MuhurtaArray, Cntr (used as the index of its last
 * entry) and the field awt, and a value of 4 in mmSpecialCheck, mmMahPaksh or mmChaugharia skips a
 * step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Returns one row per distinct record with MuDayNum from fromDay up to a day and a half
        /// past toDay. DimYear holds each record's position in the query result, not in the
        /// returned table, so a dropped duplicate leaves a gap in DimYear. The marking methods rely
        /// on this: they treat DimYear - 1 as the record just before a row and consecutive DimYear
        /// values as an unbroken run.
        /// </summary>
        private DataTable LoadMuhurtaTable(double fromDay, double toDay)
        {
            DataTable table = new DataTable();
            DataColumnCollection columns = table.Columns;
            DataColumn[] tableColumns = new DataColumn[11];
            tableColumns[0] = new DataColumn("MuDayNum", typeof(double));
            tableColumns[1] = new DataColumn("Tithi", typeof(int));
            tableColumns[2] = new DataColumn("Paksha", typeof(int));
            tableColumns[3] = new DataColumn("PakshaDay", typeof(int));
            tableColumns[4] = new DataColumn("Nakshatra", typeof(int));
            tableColumns[5] = new DataColumn("NakshatraPada", typeof(int));
            tableColumns[6] = new DataColumn("VAara", typeof(int));
            tableColumns[7] = new DataColumn("Yoga", typeof(int));
            tableColumns[8] = new DataColumn("Karana", typeof(int));
            tableColumns[9] = new DataColumn("DimYear", typeof(long));
            tableColumns[10] = new DataColumn("AyanaFlag", typeof(int));
            columns.AddRange(tableColumns);
            string[] towerParts;
            byte tithiRaw;
            bool isDuplicate;
            byte paksha, tithi, yoga, karana, vaara, nakshatra, nakshatraPada, ayanaFlag;
            double dayNum, sunRise;
            int pakshaDay;
            string query;
            DataTable source;
            DataRow row;
            int i, j;
            tithiRaw = 0;
            isDuplicate = false;
            paksha = 0;
            tithi = 0;
            yoga = 0;
            karana = 0;
            vaara = 0;
            nakshatra = 0;
            nakshatraPada = 0;
            ayanaFlag = 0;
            pakshaDay = 0;
            // The bounds are formatted with the invariant culture so the SQL gets a dot as decimal
            // separator whatever the thread culture is. Adding 1.5 to toDay pulls in the records
            // of the day after the last requested sunrise as well.
            query = "Select * from Muhurta where MuDayNum >= " + fromDay.ToString(CultureInfo.InvariantCulture) + " and MuDayNum <= " + (toDay + 1.5).ToString(CultureInfo.InvariantCulture) + " order by MuDayNum";
            source = DBModule.GetDataTable(query, "Muhurta", true);
            for (i = 0; i < source.Rows.Count; i++)
            {
                dayNum = Convert.ToDouble(source.Rows[i]["MuDayNum"]);
                sunRise = Astro.SunRise(dayNum);
                // PakshaDay is the sunrise value modulo 7. Convert.ToInt32 rounds to the nearest
                // whole number, with halves going to even, so a remainder of 3.6 is stored as 4
                // and one of 6.8 as 7.
                pakshaDay = Convert.ToInt32(Astronomy.Modulo(sunRise, 7.0));
                // Tower must hold at least seven numbers in the order nakshatra, pada, karana,
                // yoga, tithi, vaara, ayana flag. Fewer parts throw IndexOutOfRangeException, and
                // a part that is not a whole number from 0 to 255 makes Convert.ToByte throw.
                towerParts = source.Rows[i]["Tower"].ToString().Split(',');
                nakshatra = Convert.ToByte(towerParts[0]);
                nakshatraPada = Convert.ToByte(towerParts[1]);
                karana = Convert.ToByte(towerParts[2]);
                // Paksha is derived from the karana by integer division: karana 0 or 1 gives 1,
                // karana 29 gives 15 and karana 57 gives 29.
                paksha = (byte)((karana / 2) + 1);
                yoga = Convert.ToByte(towerParts[3]);
                tithiRaw = Convert.ToByte(towerParts[4]);
                vaara = Convert.ToByte(towerParts[5]);
                ayanaFlag = Convert.ToByte(towerParts[6]);
                tithi = tithiRaw;
                row = table.NewRow();
                // i counts every record in the query result, including ones that are later dropped
                // as duplicates.
                row["DimYear"] = i;
                row["MuDayNum"] = dayNum;
                row["Tithi"] = tithi;
                row["Paksha"] = paksha;
                row["PakshaDay"] = pakshaDay;
                row["Nakshatra"] = nakshatra;
                row["NakshatraPada"] = nakshatraPada;
                row["VAara"] = vaara;
                row["Yoga"] = yoga;
                row["Karana"] = karana;
                row["AyanaFlag"] = ayanaFlag;
                // A row counts as a duplicate when a kept row matches it on MuDayNum, Tithi,
                // Paksha, PakshaDay, Nakshatra, NakshatraPada, VAara and AyanaFlag. Yoga and
                // Karana are not compared, so records that differ only in Yoga, or only in Karana
                // values yielding the same Paksha, keep just the first. The scan covers every kept
                // row, so the cost grows with the square of the record count.
                isDuplicate = false;
                for (j = 0; j < table.Rows.Count; j++)
                {
                    if ((Convert.ToDouble(table.Rows[j]["MuDayNum"]) == Convert.ToDouble(row["MuDayNum"])) && (Convert.ToByte(table.Rows[j]["Tithi"]) == Convert.ToByte(row["Tithi"])) && (Convert.ToByte(table.Rows[j]["Paksha"]) == Convert.ToByte(row["Paksha"])) && (Convert.ToInt32(table.Rows[j]["PakshaDay"]) == Convert.ToInt32(row["PakshaDay"])) && (Convert.ToInt32(table.Rows[j]["Nakshatra"]) == Convert.ToInt32(row["Nakshatra"])) && (Convert.ToInt32(table.Rows[j]["NakshatraPada"]) == Convert.ToInt32(row["NakshatraPada"])) && (Convert.ToInt32(table.Rows[j]["VAara"]) == Convert.ToInt32(row["VAara"])) && (Convert.ToInt32(table.Rows[j]["AyanaFlag"]) == Convert.ToInt32(row["AyanaFlag"])))
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                if (!isDuplicate)
                {
                    table.Rows.Add(row);
                }
            }
            // Rows are added in query order, so the table is in ascending MuDayNum and ascending
            // DimYear.
            return table;
        }
        /// <summary>
        /// Moves the query start back until the first record at or after it has karana / 2 + 1
        /// divisible by 15. That happens with karana 28 or 29, which give 15, and with 58 or 59,
        /// which give 30. It then loads the table from that record's MuDayNum to toDay through
        /// LoadMuhurtaTable.
        /// </summary>
        private DataTable LoadMuhurtaTableFromPakshaStart(double fromDay, double toDay, int flag)
        {
            DataTable result = new DataTable();
            string[] towerParts;
            byte pakshaDay = 0;
            byte karana = 0;
            double startDay;
            string query = string.Empty;
            query = "Select * from Muhurta where MuDayNum >= " + fromDay.ToString(CultureInfo.InvariantCulture) + " order by MuDayNum";
            DataTable source = new DataTable();
            while (true)
            {
                // Each pass re-runs the query and uses only its first row, and an empty result
                // makes Rows[0] throw.
                source = DBModule.GetDataTable(query, "Muhurta", true);
                startDay = Convert.ToDouble(source.Rows[0]["MuDayNum"]);
                towerParts = source.Rows[0]["Tower"].ToString().Split(',');
                karana = Convert.ToByte(towerParts[2]);
                pakshaDay = (byte)((karana / 2) + 1);
                // This is the same karana / 2 + 1 value that LoadMuhurtaTable stores in the Paksha
                // column.
                if (pakshaDay % 15 == 0)
                {
                    break;
                }
                // The next pass starts at one less than this first row's SunrisePrevDay value.
                query = "Select * from Muhurta where MuDayNum >= " + (Convert.ToDouble(source.Rows[0]["SunrisePrevDay"]) - 1.0).ToString(CultureInfo.InvariantCulture) + " order by MuDayNum";
            }
            // startDay is the MuDayNum of the first record that passed the test, so the loaded
            // table begins with that record.
            result = LoadMuhurtaTable(startDay, toDay);
            return result;
        }
        /// <summary>
        /// Sets Parigh_VishkumbhYoga on MuhurtaArray entries covered by runs of chosen yoga values,
        /// using 1 for yogas 16, 18 and 26 and 2 for yogas 0, 5, 8, 9, 12 and 14. A run starts at
        /// the MuDayNum of the record just before it, and its mark time comes from that start and
        /// from the run's last record. The two parts run in order, so the second sees the entries
        /// the first inserted and can overwrite a 1 with a 2.
        /// </summary>
        private void MarkSpecialYogas()
        {
            // Element 20 at 4 skips both parts, and elements 13 and 14 at 4 skip the first and the
            // second part.
            if (this.mmSpecialCheck[20] != 4)
            {
                if (this.mmSpecialCheck[13] != 4)
                {
                    byte yoga = MuhurtaArray[0].Yoga;
                    double span = 0;
                    double startTime = 0;
                    double endTime = 0;
                    awt = 1;
                    int dimYear;
                    int lastIndex = 0;
                    int step = 0;
                    // The day table spans from the sunrise of the first entry's day to that of the
                    // last entry, index Cntr, plus the day and a half that LoadMuhurtaTable adds.
                    double firstSunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                    double lastSunRise = Astro.SunRise(MuhurtaArray[Cntr].MuDayNum);
                    DataTable days = LoadMuhurtaTable(firstSunRise, lastSunRise);
                    yoga = Convert.ToByte(days.Rows[0]["Yoga"]);
                    // If the table opens inside a yoga 18 run, the record before the run is
                    // missing and its start cannot be found. Reloading from the sunrise one day
                    // earlier brings that record in, and DimYear is numbered afresh.
                    if (yoga == 18)
                    {
                        firstSunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum - 1);
                        days = LoadMuhurtaTable(firstSunRise, lastSunRise);
                    }
                    int shift = 0;
                    foreach (byte val in new byte[] { 16, 18, 26 })
                    {
                        yoga = val;
                        // Rows are sorted by DimYear so that runs show up as consecutive numbers.
                        DataRow[] yogaRows = days.Select("Yoga = " + yoga, "DimYear");
                        DataRow[] matchRows = null;
                        if (yogaRows.Length > 0)
                        {
                            for (int i = 0; i < yogaRows.Length; i++)
                            {
                                // dimYear - 1 names the record just before this row. If that
                                // record was dropped as a duplicate or lies before the table's
                                // start, nothing matches and this row is passed over.
                                dimYear = Convert.ToInt32(yogaRows[i]["DimYear"]) - 1;
                                matchRows = days.Select("DimYear = " + dimYear);
                                if (matchRows.Length > 0)
                                {
                                    startTime = Convert.ToDouble(matchRows[0]["MuDayNum"]);
                                    lastIndex = 0;
                                    step = 0;
                                    // Measures how far consecutive DimYear values reach from i.
                                    // With yoga rows at DimYear 5, 6, 7 and 10, dimYear is 4 and
                                    // steps 1 to 3 match 5, 6 and 7, so lastIndex stops at the
                                    // third row and DimYear 10 begins a later run. The first step
                                    // always matches, so lastIndex is at least i.
                                    for (int k = i; k < yogaRows.Length; k++)
                                    {
                                        step++;
                                        if (Convert.ToInt32(yogaRows[k]["DimYear"]) != (dimYear + step))
                                        {
                                            break;
                                        }
                                        lastIndex = k;
                                    }
                                    dimYear = Convert.ToInt32(yogaRows[lastIndex]["DimYear"]);
                                    // Putting i on the run's last row lets the loop's i++ resume
                                    // right after the run.
                                    i = lastIndex;
                                    matchRows = days.Select("DimYear = " + dimYear);
                                    if (matchRows.Length > 0)
                                    {
                                        endTime = Convert.ToDouble(matchRows[0]["MuDayNum"]);
                                        span = endTime - startTime;
                                        double markTime = 0;
                                        // Yoga 18 is marked halfway between startTime and the last
                                        // record's MuDayNum, so 100.2 and 101.0 give 100.6. Yogas
                                        // 16 and 26 are marked at the last record's MuDayNum.
                                        if (yoga == 18)
                                        {
                                            markTime = startTime + (span / 2);
                                        }
                                        else
                                        {
                                            markTime = endTime;
                                        }
                                        // The walk treats MuhurtaArray as ordered by MuDayNum and
                                        // acts on the first entry at or after startTime. awt moves
                                        // forward while markTime is later than entry awt, so it
                                        // stops at the first entry not earlier than markTime. If
                                        // awt reaches Cntr, m is set to Cntr so the outer loop
                                        // ends after this pass.
                                        for (int m = 0; m <= Cntr; m++)
                                        {
                                            shift = 0;
                                            if (!(this.MuhurtaArray[m].MuDayNum < startTime))
                                            {
                                                awt = m;
                                                while (markTime > this.MuhurtaArray[awt].MuDayNum)
                                                {
                                                    if (awt == Cntr)
                                                    {
                                                        m = Cntr;
                                                        break;
                                                    }
                                                    awt++;
                                                    shift = (awt - m);
                                                }
                                                // Unless an entry already sits exactly at markTime,
                                                // or awt never moved past m, a copy of entry awt is
                                                // inserted before it with MuDayNum set to markTime.
                                                // This makes markTime an entry boundary, and Cntr
                                                // grows by one so it still names the last entry.
                                                if (!((markTime == this.MuhurtaArray[awt].MuDayNum) || (awt <= m)))
                                                {
                                                    this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                                    this.MuhurtaArray[awt].MuDayNum = markTime;
                                                    Cntr++;
                                                }
                                                // Flags entries m + 1 through awt, including an
                                                // inserted entry. Entry m and all entries after awt
                                                // keep their values.
                                                while (awt > m)
                                                {
                                                    this.MuhurtaArray[awt].Parigh_VishkumbhYoga = 1;
                                                    awt--;
                                                }
                                                // shift is the distance awt moved, so adding it
                                                // skips the entries just flagged. Later entries lie
                                                // at or after markTime, do not move awt and get no
                                                // flag.
                                                m += shift;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Repeats the run search and marking walk for yogas 0, 5, 8, 9, 12 and 14 with
                // flag value 2. Here the mark time is a fixed offset after the run's start.
                if (this.mmSpecialCheck[14] != 4)
                {
                    byte yoga = MuhurtaArray[0].Yoga;
                    double startTime = 0;
                    double endTime = 0;
                    awt = 1;
                    int dimYear;
                    int lastIndex = 0;
                    int step = 0;
                    double firstSunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                    double lastSunRise = Astro.SunRise(MuhurtaArray[Cntr].MuDayNum);
                    DataTable days = LoadMuhurtaTable(firstSunRise, lastSunRise);
                    yoga = Convert.ToByte(days.Rows[0]["Yoga"]);
                    // Reloads from a day earlier when the table opens inside a run of any of the
                    // six yogas, for the same reason as in the first part.
                    switch (yoga)
                    {
                        case 0:
                        case 14:
                        case 5:
                        case 9:
                        case 8:
                        case 12:
                            firstSunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum - 1);
                            days = LoadMuhurtaTable(firstSunRise, lastSunRise);
                            break;
                    }
                    int shift = 0;
                    foreach (byte val1 in new byte[] { 0, 5, 8, 9, 12, 14 })
                    {
                        yoga = val1;
                        DataRow[] yogaRows = days.Select("Yoga = " + yoga, "DimYear");
                        DataRow[] matchRows = null;
                        if (yogaRows.Length > 0)
                        {
                            for (int i = 0; i < yogaRows.Length; i++)
                            {
                                // The preceding-record lookup, run length count and skip past the
                                // run are the same as in the first part.
                                dimYear = Convert.ToInt32(yogaRows[i]["DimYear"]) - 1;
                                matchRows = days.Select("DimYear = " + dimYear);
                                if (matchRows.Length > 0)
                                {
                                    startTime = Convert.ToDouble(matchRows[0]["MuDayNum"]);
                                    lastIndex = 0;
                                    step = 0;
                                    for (int k = i; k < yogaRows.Length; k++)
                                    {
                                        step++;
                                        if (Convert.ToInt32(yogaRows[k]["DimYear"]) != (dimYear + step))
                                        {
                                            break;
                                        }
                                        lastIndex = k;
                                    }
                                    dimYear = Convert.ToInt32(yogaRows[lastIndex]["DimYear"]);
                                    i = lastIndex;
                                    matchRows = days.Select("DimYear = " + dimYear);
                                    if (matchRows.Length > 0)
                                    {
                                        endTime = Convert.ToDouble(matchRows[0]["MuDayNum"]);
                                        double markTime = 0;
                                        // The offsets are added in MuDayNum units: 0.05 for yogas
                                        // 0 and 14, 0.1 for 5 and 9, 0.0833… for 8 and 0.15 for
                                        // 12. For example, yoga 12 with a start of 200.4 is marked
                                        // at 200.55.
                                        if ((yoga == 0) || (yoga == 14))
                                        {
                                            markTime = startTime + 0.05000000000000001;
                                        }
                                        else if ((yoga == 5) || (yoga == 9))
                                        {
                                            markTime = startTime + 0.10000000000000002;
                                        }
                                        else if (yoga == 8)
                                        {
                                            markTime = startTime + 0.08333333333333333;
                                        }
                                        else if (yoga == 12)
                                        {
                                            markTime = startTime + 0.15;
                                        }
                                        // This is the same insertion and flagging walk as in the
                                        // first part, writing 2 instead of 1.
                                        for (int m = 0; m <= Cntr; m++)
                                        {
                                            shift = 0;
                                            if (!(this.MuhurtaArray[m].MuDayNum < startTime))
                                            {
                                                awt = m;
                                                while (markTime > this.MuhurtaArray[awt].MuDayNum)
                                                {
                                                    if (awt == Cntr)
                                                    {
                                                        m = Cntr;
                                                        break;
                                                    }
                                                    awt++;
                                                    shift = (awt - m);
                                                }
                                                if (!((markTime == this.MuhurtaArray[awt].MuDayNum) || (awt <= m)))
                                                {
                                                    this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                                    this.MuhurtaArray[awt].MuDayNum = markTime;
                                                    Cntr++;
                                                }
                                                while (awt > m)
                                                {
                                                    this.MuhurtaArray[awt].Parigh_VishkumbhYoga = 2;
                                                    awt--;
                                                }
                                                m += shift;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets MahPakshFlag to 1 on MuhurtaArray entries covered by runs of records with one
        /// Paksha value inside a PakshaDay range. Runs are found as in MarkSpecialYogas and marked
        /// at the MuDayNum of their last record. Element 26 of mmMahPaksh at 4 skips the whole
        /// method, element 25 at 0 moves the second half to the next Paksha value, and element 24
        /// at 4 turns off the Nakshatra group check.
        /// </summary>
        private void MarkMahPaksh()
        {
            if (this.mmMahPaksh[26] != 4)
            {
                double firstSunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                double lastSunRise = Astro.SunRise(MuhurtaArray[Cntr].MuDayNum);
                DataTable days = LoadMuhurtaTable(firstSunRise, lastSunRise);
                // The loop stops three short of the array's end, and each element it visits
                // selects one month and half unless it is 4.
                for (int index = 0; index < mmMahPaksh.Length - 3; index++)
                {
                    byte month = 0, fromDay = 0, toDay = 0, paksha = 0;
                    if (mmMahPaksh[index] != 4)
                    {
                        // index / 2 gives the month, and an even index picks PakshaDay 1 to 15
                        // while an odd one picks 16 to 30. For example, index 5 gives month 2,
                        // PakshaDay 16 to 30 and Paksha 14, or 15 when mmMahPaksh[25] is 0.
                        month = (byte)Math.Floor(index / 2.0);
                        paksha = (byte)(month + 12);
                        if ((index % 2) == 0)
                        {
                            fromDay = 1;
                            toDay = 15;
                        }
                        else
                        {
                            fromDay = 16;
                            toDay = 30;
                        }
                        if ((mmMahPaksh[25] == 0) && (fromDay > 15))
                        {
                            paksha = (byte)(month + 1 + 12);
                        }
                        double startTime = 0, endTime = 0;
                        awt = 1;
                        int dimYear;
                        int lastIndex = 0, step = 0, shift = 0;
                        byte startGroup = 0, endGroup = 0;
                        DataRow[] rows, matchRows;
                        int i, k;
                        double markTime;
                        bool allowed;
                        int m;
                        // Rows are sorted by DimYear so that consecutive records form runs, as in
                        // the yoga search.
                        rows = days.Select("Paksha = " + paksha + " and PakshaDay >= " + fromDay + " and PakshaDay <= " + toDay, "DimYear");
                        matchRows = null;
                        if (rows.Length > 0)
                        {
                            for (i = 0; i < rows.Length; i++)
                            {
                                // dimYear - 1 names the record before the row, and a missing one
                                // skips the row.
                                dimYear = Convert.ToInt32(rows[i]["DimYear"]) - 1;
                                matchRows = days.Select("DimYear = " + dimYear);
                                if (matchRows.Length > 0)
                                {
                                    startTime = Convert.ToDouble(matchRows[0]["MuDayNum"]);
                                    // Nakshatra / 3 + 1 puts nakshatras in groups of three: 0 to 2
                                    // give group 1 and 10 gives group 4. startGroup comes from the
                                    // record before the run, and endGroup from the run's last
                                    // record.
                                    startGroup = (byte)((Convert.ToByte(matchRows[0]["Nakshatra"]) / 3) + 1);
                                    lastIndex = 0;
                                    step = 0;
                                    // Counts the consecutive DimYear values from i, then moves i
                                    // to the run's last row.
                                    for (k = i; k < rows.Length; k++)
                                    {
                                        step++;
                                        if (Convert.ToInt32(rows[k]["DimYear"]) != dimYear + step)
                                        {
                                            break;
                                        }
                                        lastIndex = k;
                                    }
                                    dimYear = Convert.ToInt32(rows[lastIndex]["DimYear"]);
                                    i = lastIndex;
                                    matchRows = days.Select("DimYear = " + dimYear);
                                    if (matchRows.Length > 0)
                                    {
                                        endTime = Convert.ToDouble(matchRows[0]["MuDayNum"]);
                                        endGroup = (byte)((Convert.ToByte(matchRows[0]["Nakshatra"]) / 3) + 1);
                                        markTime = endTime;
                                        allowed = true;
                                        // With the check on, a run is dropped when its start or
                                        // end group equals the group tested for its month. Only
                                        // months 0, 2, 3, 5, 6 and 9 can clear allowed, and months
                                        // 7 and 10 leave it true.
                                        if (mmMahPaksh[24] != 4)
                                        {
                                            if (month == 0)
                                            {
                                                if ((startGroup == 1) || (endGroup == 1))
                                                {
                                                    allowed = false;
                                                }
                                            }
                                            else if (month == 2)
                                            {
                                                if ((startGroup == 2) || (endGroup == 2))
                                                {
                                                    allowed = false;
                                                }
                                            }
                                            else if (month == 3)
                                            {
                                                if ((startGroup == 4) || (endGroup == 4))
                                                {
                                                    allowed = false;
                                                }
                                            }
                                            else if (month == 5)
                                            {
                                                if ((startGroup == 5) || (endGroup == 5))
                                                {
                                                    allowed = false;
                                                }
                                            }
                                            else if (month == 6)
                                            {
                                                if ((startGroup == 7) || (endGroup == 7))
                                                {
                                                    allowed = false;
                                                }
                                            }
                                            else if (month == 7)
                                            {
                                                if ((startGroup == 6) || (endGroup == 6))
                                                {
                                                    allowed = true;
                                                }
                                            }
                                            else if (month == 9)
                                            {
                                                if ((startGroup == 10) || (endGroup == 10))
                                                {
                                                    allowed = false;
                                                }
                                            }
                                            else if (month == 10)
                                            {
                                                if ((startGroup == 9) || (endGroup == 9))
                                                {
                                                    allowed = true;
                                                }
                                            }
                                        }
                                        if (allowed)
                                        {
                                            // This is the same walk as in MarkSpecialYogas: find
                                            // the first entry at or after startTime, advance awt
                                            // to markTime, insert a boundary entry if needed and
                                            // flag entries m + 1 through awt.
                                            for (m = 0; m <= Cntr; m++)
                                            {
                                                shift = 0;
                                                if (!(this.MuhurtaArray[m].MuDayNum < startTime))
                                                {
                                                    awt = m;
                                                    while (markTime > this.MuhurtaArray[awt].MuDayNum)
                                                    {
                                                        if (awt == Cntr)
                                                        {
                                                            m = Cntr;
                                                            break;
                                                        }
                                                        awt++;
                                                        shift = (awt - m);
                                                    }
                                                    if (!((markTime == this.MuhurtaArray[awt].MuDayNum) || (awt <= m)))
                                                    {
                                                        this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                                        this.MuhurtaArray[awt].MuDayNum = markTime;
                                                        Cntr++;
                                                    }
                                                    while (awt > m)
                                                    {
                                                        this.MuhurtaArray[awt].MahPakshFlag = 1;
                                                        awt--;
                                                    }
                                                    m += shift;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks day-part periods on MuhurtaArray. RahuKaal, GulikKaal and YumghantakKaal each get
        /// 1 on entries inside one eighth of the daylight chosen by weekday. Chaughariya gets a
        /// value from 1 to 7 for each of eight day parts and eight night parts. mmChaugharia[10] at
        /// 4 skips everything, and elements 7, 8 and 9 gate the three periods. Each pass splits
        /// entries so that period bounds fall on entry boundaries.
        /// </summary>
        private void MarkChaugharia()
        {
            if (this.mmChaugharia[10] != 4)
            {
                double sunRise = 0, nextSunRise = 0, sunSet = 0, dayLength = 0, rahuStart = 0, rahuEnd = 0, gulikStart = 0, gulikEnd = 0, yamaStart = 0, yamaEnd = 0;
                byte weekDay = 0;
                if (this.mmChaugharia[7] != 4)
                {
                    // rahuOrder is indexed by weekDay and gives the number of eighths of the
                    // daylight between sunrise and the period's start.
                    byte[] rahuOrder = new byte[] { 2, 7, 1, 6, 4, 5, 3, 2 };
                    sunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                    // The next sunrise is found from a point a day and a half ahead, so it lands on
                    // the following day rather than the same one (SunRise applies the zone itself).
                    nextSunRise = Astro.SunRise(sunRise + 1.5);
                    sunSet = Astro.SunSet(sunRise);
                    // dayLength is divided by 8 and then by 24 below, so it is handled as hours. A
                    // 12-hour day gives eighths of 1.5 hours, which is 0.0625 of a day.
                    dayLength = Astro.TimeNum(sunSet) - Astro.TimeNum(sunRise);
                    // The byte cast drops any fraction, so weekDay indexes rahuOrder from 0.
                    weekDay = (byte)Astronomy.Modulo(sunRise + (Zone / 360), 7);
                    // With dayLength 12 and a rahuOrder value of 7, the period starts 12 / 8 * 7 /
                    // 24 = 0.4375 of a day after sunrise and ends 0.0625 later.
                    rahuStart = ((dayLength / 8) * rahuOrder[weekDay] / 24) + sunRise;
                    rahuEnd = rahuStart + ((dayLength / 8) / 24);
                    awt = 0;
                    // A day's period is placed only when i reaches the first entry at or after
                    // that day's next sunrise. awt trails behind and walks the entries of the
                    // finished day. Days whose next sunrise lies past the last entry are not
                    // marked.
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (nextSunRise > this.MuhurtaArray[i].MuDayNum)
                        {
                            continue;
                        }
                        // awt stops at the first entry not earlier than rahuStart, and it never
                        // passes i.
                        while (rahuStart > this.MuhurtaArray[awt].MuDayNum && awt < i)
                        {
                            awt++;
                        }
                        // If rahuStart is earlier than entry awt, a copy of that entry is inserted
                        // with MuDayNum rahuStart so the period begins on a boundary. i and Cntr
                        // each move up one to keep naming the same entries, and awt moves on to
                        // the original entry.
                        if (rahuStart < this.MuhurtaArray[awt].MuDayNum)
                        {
                            this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                            this.MuhurtaArray[awt].MuDayNum = rahuStart;
                            Cntr++;
                            i++;
                            awt++;
                        }
                        // Flags each entry from awt onward whose MuDayNum is at or before rahuEnd.
                        while (this.MuhurtaArray[awt].MuDayNum <= rahuEnd)
                        {
                            this.MuhurtaArray[awt].RahuKaal = 1;
                            awt++;
                        }
                        // An end boundary is inserted only when rahuEnd lies less than 0.000001
                        // after the previous entry and less than 0.000001 before entry awt. With
                        // awt at 0 there is no previous entry, so only the second test applies.
                        if (awt > 0)
                        {
                            if ((rahuEnd < this.MuhurtaArray[awt].MuDayNum) && (((this.MuhurtaArray[awt].MuDayNum - rahuEnd) < 0.000001) && (rahuEnd > this.MuhurtaArray[awt - 1].MuDayNum) && ((rahuEnd - this.MuhurtaArray[awt - 1].MuDayNum) < 0.000001)))
                            {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = rahuEnd;
                                this.MuhurtaArray[awt].RahuKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        else
                        {
                            if ((rahuEnd < this.MuhurtaArray[awt].MuDayNum) && ((this.MuhurtaArray[awt].MuDayNum - rahuEnd) < 0.000001))
                            {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = rahuEnd;
                                this.MuhurtaArray[awt].RahuKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        // Recomputes sunrise, next sunrise, sunset, weekday and the period for the
                        // day of entry i, taken from its MuDayNum plus 0.001, and restarts awt at
                        // i.
                        awt = i;
                        sunRise = Astro.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        nextSunRise = Astro.SunRise(sunRise + 1.5);
                        sunSet = Astro.SunSet(sunRise);
                        dayLength = Astro.TimeNum(sunSet) - Astro.TimeNum(sunRise);
                        weekDay = (byte)Astronomy.Modulo(sunRise + (Zone / 360), 7);
                        rahuStart = ((dayLength / 8) * rahuOrder[weekDay] / 24) + sunRise;
                        rahuEnd = rahuStart + ((dayLength / 8) / 24);
                    }
                }
                if (this.mmChaugharia[8] != 4)
                {
                    sunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                    nextSunRise = Astro.SunRise(sunRise + 1.5);
                    sunSet = Astro.SunSet(sunRise);
                    dayLength = Astro.TimeNum(sunSet) - Astro.TimeNum(sunRise);
                    // Unlike the Rahu pass, weekDay here comes from DayStart and is shifted by +1
                    // after the modulo.
                    weekDay = (byte)(Astronomy.Modulo(DayStart(sunRise + (Zone / 360)) - 2, 7) + 1);
                    // The Gulik part is (13 - weekDay) mod 7 eighths of the day after sunrise. For
                    // example, weekDay 1 gives part 5, which is 7.5 hours into a 12-hour day.
                    gulikStart = ((dayLength / 8) * (((14 - weekDay) - 1) % 7) / 24) + sunRise;
                    gulikEnd = gulikStart + ((dayLength / 8) / 24);
                    awt = 0;
                    // Uses the same day-by-day walk, start insertion, flagging and end test as the
                    // Rahu pass, setting GulikKaal.
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (nextSunRise > this.MuhurtaArray[i].MuDayNum)
                        {
                            continue;
                        }
                        while (gulikStart > this.MuhurtaArray[awt].MuDayNum && awt < i)
                        {
                            awt++;
                        }
                        // An inserted start entry moves i and Cntr up one, as in the Rahu pass.
                        if (gulikStart < this.MuhurtaArray[awt].MuDayNum)
                        {
                            this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                            this.MuhurtaArray[awt].MuDayNum = gulikStart;
                            Cntr++;
                            i++;
                            awt++;
                        }
                        while (this.MuhurtaArray[awt].MuDayNum <= gulikEnd)
                        {
                            this.MuhurtaArray[awt].GulikKaal = 1;
                            awt++;
                        }
                        if (awt > 0)
                        {
                            if ((gulikEnd < this.MuhurtaArray[awt].MuDayNum) && (((this.MuhurtaArray[awt].MuDayNum - gulikEnd) < 0.000001) && (gulikEnd > this.MuhurtaArray[awt - 1].MuDayNum) && ((gulikEnd - this.MuhurtaArray[awt - 1].MuDayNum) < 0.000001)))
                            {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = gulikEnd;
                                this.MuhurtaArray[awt].GulikKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        else
                        {
                            if ((gulikEnd < this.MuhurtaArray[awt].MuDayNum) && ((this.MuhurtaArray[awt].MuDayNum - gulikEnd) < 0.000001))
                            {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = gulikEnd;
                                this.MuhurtaArray[awt].GulikKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        // Moves on to the day that begins at entry i.
                        awt = i;
                        sunRise = Astro.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        nextSunRise = Astro.SunRise(sunRise + 1.5);
                        sunSet = Astro.SunSet(sunRise);
                        dayLength = Astro.TimeNum(sunSet) - Astro.TimeNum(sunRise);
                        weekDay = (byte)(Astronomy.Modulo(DayStart(sunRise + (Zone / 360)) - 2, 7) + 1);
                        gulikStart = ((dayLength / 8) * (((14 - weekDay) - 1) % 7) / 24) + sunRise;
                        gulikEnd = gulikStart + ((dayLength / 8) / 24);
                    }
                }
                if (this.mmChaugharia[9] != 4)
                {
                    sunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                    nextSunRise = Astro.SunRise(sunRise + 1.5);
                    sunSet = Astro.SunSet(sunRise);
                    dayLength = Astro.TimeNum(sunSet) - Astro.TimeNum(sunRise);
                    weekDay = (byte)(Astronomy.Modulo(DayStart(sunRise + (Zone / 360)) - 2, 7) + 1);
                    // The Yama part is (11 - weekDay) mod 7 eighths after sunrise. weekDay 1 gives
                    // part 3, which is 4.5 hours into a 12-hour day, and weekDay 4 gives part 0,
                    // which starts at sunrise.
                    yamaStart = ((dayLength / 8) * (((12 - weekDay) - 1) % 7) / 24) + sunRise;
                    yamaEnd = yamaStart + ((dayLength / 8) / 24);
                    awt = 0;
                    // Uses the same walk as the Rahu and Gulik passes, setting YumghantakKaal.
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (nextSunRise > this.MuhurtaArray[i].MuDayNum)
                        {
                            continue;
                        }
                        while (yamaStart > this.MuhurtaArray[awt].MuDayNum && awt < i)
                        {
                            awt++;
                        }
                        if (yamaStart < this.MuhurtaArray[awt].MuDayNum)
                        {
                            this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                            this.MuhurtaArray[awt].MuDayNum = yamaStart;
                            Cntr++;
                            i++;
                            awt++;
                        }
                        // Flags entries from awt up to yamaEnd, and an end entry is inserted only
                        // under the 0.000001 tests below.
                        while (this.MuhurtaArray[awt].MuDayNum <= yamaEnd)
                        {
                            this.MuhurtaArray[awt].YumghantakKaal = 1;
                            awt++;
                        }
                        if (awt > 0)
                        {
                            if ((yamaEnd < this.MuhurtaArray[awt].MuDayNum) && (((this.MuhurtaArray[awt].MuDayNum - yamaEnd) < 0.000001) && (yamaEnd > this.MuhurtaArray[awt - 1].MuDayNum) && ((yamaEnd - this.MuhurtaArray[awt - 1].MuDayNum) < 0.000001)))
                            {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = yamaEnd;
                                this.MuhurtaArray[awt].YumghantakKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        else
                        {
                            if ((yamaEnd < this.MuhurtaArray[awt].MuDayNum) && ((this.MuhurtaArray[awt].MuDayNum - yamaEnd) < 0.000001))
                            {
                                this.MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(this.MuhurtaArray[awt]));
                                this.MuhurtaArray[awt].MuDayNum = yamaEnd;
                                this.MuhurtaArray[awt].YumghantakKaal = 1;
                                Cntr++;
                                i++;
                            }
                        }
                        // Recomputes the Yama bounds for the day of entry i.
                        awt = i;
                        sunRise = Astro.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        nextSunRise = Astro.SunRise(sunRise + 1.5);
                        sunSet = Astro.SunSet(sunRise);
                        dayLength = Astro.TimeNum(sunSet) - Astro.TimeNum(sunRise);
                        weekDay = (byte)(Astronomy.Modulo(DayStart(sunRise + (Zone / 360)) - 2, 7) + 1);
                        yamaStart = ((dayLength / 8) * (((12 - weekDay) - 1) % 7) / 24) + sunRise;
                        yamaEnd = yamaStart + ((dayLength / 8) / 24);
                    }
                }
                // The Chaughariya pass runs when any of elements 0 to 6 is not 4.
                if (this.mmChaugharia[0] != 4 || this.mmChaugharia[1] != 4 || this.mmChaugharia[2] != 4 || this.mmChaugharia[3] != 4 || this.mmChaugharia[4] != 4 || this.mmChaugharia[5] != 4 || this.mmChaugharia[6] != 4)
                {
                    short step;
                    byte slot = 0;
                    byte part;
                    double duration = 0, dayStart = 0;
                    sunRise = Astro.SunRise(MuhurtaArray[0].MuDayNum);
                    sunSet = Astro.SunSet(sunRise);
                    weekDay = (byte)((Astronomy.Modulo(DayStart(sunRise + (Zone / 360)) - 2, 7)) + 1);
                    nextSunRise = Astro.SunRise(sunRise + 1.5);
                    // dayStart keeps this day's sunrise, because sunRise is then advanced part by
                    // part as a running boundary.
                    dayStart = sunRise;
                    awt = 0;
                    // As in the other passes, a day is handled when i reaches its first entry at
                    // or after the next sunrise, and awt walks that day's entries.
                    for (int i = 1; i <= Cntr; i++)
                    {
                        if (this.MuhurtaArray[i].MuDayNum < nextSunRise)
                        {
                            continue;
                        }
                        for (int half = 0; half < 2; half++)
                        {
                            if (half == 0)
                            {
                                // By day the span from sunrise to sunset is cut into eighths, and
                                // the value advances by 5 per part.
                                duration = (sunSet - sunRise) / 8;
                                step = 5;
                            }
                            else
                            {
                                // By night the span from sunset to dayStart + 1, one day after
                                // this day's sunrise, is cut into eighths, and sunRise restarts at
                                // sunset. The starting value moves by -3 mod 7, with 0 mapped to
                                // 7, so weekDay 5 becomes 2 and weekDay 3 becomes 7.
                                duration = ((dayStart + 1) - sunSet) / 8;
                                sunRise = sunSet;
                                step = 4;
                                weekDay = (byte)Astronomy.Modulo((weekDay - 3), 7);
                                if (weekDay == 0)
                                {
                                    weekDay = 7;
                                }
                            }
                            for (part = 1; part <= 8; part++)
                            {
                                slot = part;
                                // After this addition, sunRise holds the end of the current part.
                                sunRise += duration;
                                // Each Chaughariya slot advances the starting value by step (5 by
                                // day, 4 by night) per part, and the value stored is slot + 1. For
                                // example, weekDay 3 and part 2 by day give the value 3 + 5 = 8,
                                // which the Modulo call then reduces before storing.
                                slot = (byte)Astronomy.Modulo(weekDay + (step * (slot - 1)), 7);
                                // Entries up to the end of the part, and before entry i, take the
                                // part's value, and awt carries over between parts and halves. For
                                // example, by night with weekDay 7, part 3 gives 7 + 4 * 2 = 15,
                                // which reduces to 1 and is stored as 2.
                                while ((sunRise >= MuhurtaArray[awt].MuDayNum) && (awt < i))
                                {
                                    MuhurtaArray[awt].Chaughariya = (byte)(slot + 1);
                                    awt++;
                                }
                                // A boundary entry is inserted only when the part's end lies
                                // within 0.000001 of the entries on both sides. It takes this
                                // part's value, and i, Cntr and awt each move up one.
                                if (awt > 0)
                                {
                                    if ((sunRise < MuhurtaArray[awt].MuDayNum) && ((MuhurtaArray[awt].MuDayNum - sunRise) < 0.000001) && (sunRise > MuhurtaArray[awt - 1].MuDayNum) && ((sunRise - MuhurtaArray[awt - 1].MuDayNum) < 0.000001))
                                    {
                                        MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                                        MuhurtaArray[awt].MuDayNum = sunRise;
                                        MuhurtaArray[awt].Chaughariya = (byte)(slot + 1);
                                        Cntr++;
                                        i++;
                                        awt++;
                                    }
                                }
                                else
                                {
                                    // With awt at 0 there is no previous entry, so only the gap to
                                    // entry awt is tested.
                                    if ((sunRise < MuhurtaArray[awt].MuDayNum) && ((MuhurtaArray[awt].MuDayNum - sunRise) < 0.000001))
                                    {
                                        MuhurtaArray.Insert(awt, AccessingBinaryFile.CopyMuhurtaArrayObject(MuhurtaArray[awt]));
                                        MuhurtaArray[awt].MuDayNum = sunRise;
                                        MuhurtaArray[awt].Chaughariya = (byte)(slot + 1);
                                        Cntr++;
                                        i++;
                                        awt++;
                                    }
                                }
                            }
                        }
                        // Resets awt, sunrise, sunset, weekday and dayStart for the day of entry
                        // i.
                        awt = i;
                        sunRise = Astro.SunRise(MuhurtaArray[i].MuDayNum + 0.001);
                        sunSet = Astro.SunSet(sunRise);
                        weekDay = (byte)((Astronomy.Modulo(DayStart(sunRise + (Zone / 360)) - 2, 7)) + 1);
                        nextSunRise = Astro.SunRise(sunRise + 1.5);
                        dayStart = sunRise;
                    }
                }
            }
        }
    }
}

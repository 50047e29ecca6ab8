/*
 * Turns the scored MuhurtaArray and Alf entries into the tables shown to the user: day rows in
 * DatesTable and time rows in TimesTable. InitializeMuhurtaInputVariables must run first. It
 * builds both tables, parses the request and calls MakeMuhurtaArray, after which MuhurtaArray is
 * read. The day fillers walk MuhurtaArray, group consecutive entries by Vaar and write one row per
 * qualifying span with its best star rate. CallFillTime takes a DatesTable row and fills
 * TimesTable with merged time spans, and SetRecForMuArr and ShowTimesKundli map a chosen row back
 * to an entry index and its Rasi and Lagna values.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;

namespace DallaRa
{
    public partial class MuhurtaProcess
    {
        /// <summary>
        /// Writes one row per run of consecutive same-Vaar entries that pass every hard flag but
        /// carry at least one other set flag. A set hard flag ends the run, and so does an entry
        /// with no set flag at all. status is never changed here, so every row has Status 1.
        /// </summary>
        void FillDatesWithMinorFlags(byte selFlag, ref DataTable dates)
        {
            string dateStr;
            byte vaar = 0;
            int points = 0, maxMarks = 0;
            DtType date = new DtType();
            TmType time = new TmType();
            List<int> rates = new List<int>();
            DataRow row;
            // Clear drops the rows of an earlier call but keeps the columns.
            dates.Clear();

            rates.Clear();
            // Index 1 seeds the first day and index 0 only supplies the first span's start, so
            // MuhurtaArray needs at least two entries or these reads throw.
            date.NumToDateType(MuhurtaArray[1].MuDayNum);
            dateStr = date.DateToStr();
            vaar = MuhurtaArray[1].Vaar;
            points = MuhurtaArray[1].Points;
            maxMarks = TotMaxMarks[1];
            byte status = 1, started = 0;
            // A span starts at the MuDayNum of the entry before its first qualifying entry, since
            // each entry is treated as ending at its own MuDayNum.
            double fromNum = MuhurtaArray[0].MuDayNum;
            double toNum = 0;
            bool minorFlag = false;
            bool accepted;
            bool pending = false;

            // Each pass does one of three things: it extends the open span, closes it, or, on a
            // Vaar change, closes the day and steps i back so the same entry is reread as the
            // first of the new day.
            for (UInt16 i = 1; i < MuhurtaArray.Count; i++)
            {
                if (vaar == MuhurtaArray[i].Vaar)
                {
                    accepted = true;
                    minorFlag = false;
                    for (int flag = 0; flag < MuhurtaArray[i].FlagRej.Length; flag++)
                    {
                        // A set flag at one of these indices rejects the entry outright, and a set
                        // flag anywhere else only marks it as minor. Every index is checked, so
                        // one hard flag rejects the entry even when minor flags are also set.
                        if (flag == 0 || flag == 1 || flag == 3 || flag == 11 || flag == 107 || flag == 84
                            || flag == 12 || flag == 13 || flag == 14 || flag == 15 || flag == 96 || flag == 97
                            || flag == 98 || flag == 99 || flag == 100)
                        {
                            if (MuhurtaArray[i].FlagRej[flag] == 1)
                                accepted = false;
                        }
                        else
                        {
                            if (MuhurtaArray[i].FlagRej[flag] == 1)
                                minorFlag = true;
                        }
                    }

                    // For a qualifying entry, the first one fixes fromNum and seeds points and
                    // maxMarks. Later ones push toNum forward and keep the points and maxMarks of
                    // the highest-scoring entry, so the rate reflects the best entry in the span,
                    // not an average.
                    if (accepted == true && minorFlag != false)
                    {
                        pending = true;
                        if (started == 0)
                        {
                            fromNum = MuhurtaArray[i - 1].MuDayNum;
                            started = 1;
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                        toNum = MuhurtaArray[i].MuDayNum;
                        if (points < MuhurtaArray[i].Points)
                        {
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                    }
                    else if (accepted == false || (accepted && minorFlag == false))
                    {
                        // While a span is pending, any non-qualifying entry closes it at once, so
                        // the previous entry is the last one that qualified.
                        toNum = MuhurtaArray[i - 1].MuDayNum;
                        if (pending == true)
                        {
                            row = dates.NewRow();
                            row[0] = dateStr;
                            row[1] = vaar;
                            time.NumToTimeType(fromNum);
                            // If the instant lies more than 0.5 of a day after the value
                            // Astro.SunRise returns for it and its clock hour is below 12, the
                            // hour is raised by 24. So 02:30 is written as 26:30 and stays after
                            // the evening hours of the same row. The start is probed 0.0001 later
                            // and the end 0.0001 earlier, so each is measured from inside the
                            // span.
                            if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                                time.Hour += 24;
                            row[2] = time.TimeToStr();
                            time.NumToTimeType(toNum);
                            if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                                time.Hour += 24;
                            row[3] = time.TimeToStr();
                            // Star Rate is the best points as a whole percent of that entry's
                            // maximum, using integer division: 37 points of 50 gives 74. A zero
                            // maximum writes "---" and a rate of 0 instead of dividing.
                            if (maxMarks != 0)
                            {
                                row[4] = (points * 100 / maxMarks).ToString();
                                rates.Add(points * 100 / maxMarks);
                            }
                            else
                            {
                                row[4] = "---";
                                rates.Add(0);
                            }
                            row[5] = status;
                            dates.Rows.Add(row);
                            started = 0;
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                            // Stepping back rereads entry i. With pending now false, it reaches
                            // this branch again and adds no second row.
                            --i;
                            pending = false;
                        }
                    }
                }
                else
                {
                    // Only selFlag 3 writes a span still open when the Vaar changes. CallFillDates
                    // calls this method only with 3.
                    if (selFlag == 3)
                    {
                        if (pending == true)
                        {
                            // The open span is written exactly as a closing span is above, with
                            // the same after-midnight hour shift and zero-maximum guard.
                            row = dates.NewRow();
                            row[0] = dateStr;
                            row[1] = vaar;
                            time.NumToTimeType(fromNum);
                            if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                                time.Hour += 24;
                            row[2] = time.TimeToStr();
                            time.NumToTimeType(toNum);
                            if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                                time.Hour += 24;
                            row[3] = time.TimeToStr();
                            if (maxMarks != 0)
                            {
                                row[4] = (points * 100 / maxMarks).ToString();
                                rates.Add(points * 100 / maxMarks);
                            }
                            else
                            {
                                row[4] = "---";
                                rates.Add(0);
                            }
                            row[5] = status;
                            dates.Rows.Add(row);
                        }
                    }
                    // Resets for the new day: the date string, Vaar, points and maxMarks come from
                    // entry i, and stepping i back makes the loop reread it as that day's first
                    // entry.
                    started = 0;
                    date.NumToDateType(MuhurtaArray[i].MuDayNum);
                    fromNum = MuhurtaArray[i - 1].MuDayNum;
                    toNum = MuhurtaArray[i].MuDayNum;
                    dateStr = date.DateToStr();
                    vaar = MuhurtaArray[i].Vaar;
                    points = MuhurtaArray[i].Points;
                    maxMarks = TotMaxMarks[i];
                    --i;
                    pending = false;
                }
            }
            // A span still open at the last entry is written here, since no Vaar change follows to
            // close it.
            if (selFlag == 3)
            {
                if (pending == true)
                {
                    row = dates.NewRow();
                    row[0] = dateStr;
                    row[1] = vaar;
                    time.NumToTimeType(fromNum);
                    if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                        time.Hour += 24;
                    row[2] = time.TimeToStr();
                    time.NumToTimeType(toNum);
                    if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                        time.Hour += 24;
                    row[3] = time.TimeToStr();
                    if (maxMarks != 0)
                    {
                        row[4] = (points * 100 / maxMarks).ToString();
                        rates.Add(points * 100 / maxMarks);
                    }
                    else
                    {
                        row[4] = "---";
                        rates.Add(0);
                    }
                    row[5] = status;
                    dates.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Builds one row per Vaar run that has at least one entry with FlagReject below 1. It then
        /// keeps the 12 rows with the highest rate, in their original order, and replaces the
        /// caller's table with them. A row spans from the entry before the first accepted entry to
        /// the last accepted entry, so rejected entries between them fall inside it.
        /// </summary>
        public void FillBest12DateTime(ref DataTable dates)
        {
            string dateStr;
            byte vaar = 0;
            int points = 0;
            int maxMarks = 0;
            DtType date = new DtType();
            TmType time = new TmType();
            List<int> rates = new List<int>();
            dates.Clear();
            DataRow row;
            // Clone copies only the columns, giving an empty table with the same schema to receive
            // the chosen rows.
            DataTable bestTable = dates.Clone();
            List<int> order = new List<int>();
            order.Clear();
            date.NumToDateType(MuhurtaArray[1].MuDayNum);
            dateStr = date.DateToStr();
            vaar = MuhurtaArray[1].Vaar;
            points = MuhurtaArray[1].Points;
            maxMarks = TotMaxMarks[1];
            byte status = 1, started = 0;
            double fromNum = MuhurtaArray[0].MuDayNum;
            double toNum = 0;
            for (UInt16 i = 1; i < MuhurtaArray.Count; i++)
            {
                if (vaar == MuhurtaArray[i].Vaar)
                {
                    // status 0 records that this day has an accepted entry, and it is what decides
                    // whether the day gets a row.
                    if (MuhurtaArray[i].FlagReject < 1)
                    {
                        status = 0;
                        if (started == 0)
                        {
                            fromNum = MuhurtaArray[i - 1].MuDayNum;
                            started = 1;
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                        toNum = MuhurtaArray[i].MuDayNum;
                        if (points < MuhurtaArray[i].Points)
                        {
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                    }
                    else if (status != 0)
                    {
                        // Until the first accepted entry, toNum follows each entry. Once status is
                        // 0, rejected entries no longer move it, so the span ends at the last
                        // accepted entry.
                        toNum = MuhurtaArray[i].MuDayNum;
                    }
                }
                else
                {
                    // A day with no accepted entry is dropped. Either way the state is reset from
                    // entry i, and i is stepped back so that entry is read again under the new
                    // Vaar.
                    if (status == 0)
                    {
                        row = dates.NewRow();
                        row[0] = dateStr;
                        row[1] = vaar;

                        time.NumToTimeType(fromNum);
                        if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                            time.Hour += 24;
                        row[2] = time.TimeToStr();

                        time.NumToTimeType(toNum);
                        if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                            time.Hour += 24;
                        row[3] = time.TimeToStr();
                        if (maxMarks != 0)
                        {
                            row[4] = (points * 100 / maxMarks).ToString();
                            rates.Add(points * 100 / maxMarks);
                        }
                        else
                        {
                            row[4] = "---";
                            rates.Add(0);
                        }
                        row[5] = status;
                        dates.Rows.Add(row);
                    }
                    started = 0;
                    date.NumToDateType(MuhurtaArray[i].MuDayNum);
                    fromNum = MuhurtaArray[i - 1].MuDayNum;
                    toNum = MuhurtaArray[i].MuDayNum;
                    dateStr = date.DateToStr();
                    vaar = MuhurtaArray[i].Vaar;
                    points = MuhurtaArray[i].Points;
                    maxMarks = TotMaxMarks[i];
                    status = 1;
                    i--;
                }
            }
            // Closes the final day, which no Vaar change follows.
            if (status == 0)
            {
                row = dates.NewRow();
                row[0] = dateStr;
                row[1] = vaar;
                time.NumToTimeType(fromNum);
                if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                    time.Hour += 24;
                row[2] = time.TimeToStr();

                time.NumToTimeType(toNum);
                if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                    time.Hour += 24;
                row[3] = time.TimeToStr();
                if (maxMarks != 0)
                {
                    row[4] = (points * 100 / maxMarks).ToString();
                    rates.Add(points * 100 / maxMarks);
                }
                else
                {
                    row[4] = "---";
                    rates.Add(0);
                }
                row[5] = status;
                dates.Rows.Add(row);
            }
            rates.TrimExcess();
            // order holds row indices. Every row was added together with one rate, so rates[k]
            // belongs to dates.Rows[k].
            for (int k = 0; k < rates.Count; k++)
            {
                order.Add(k);
            }
            order.TrimExcess();
            int temp;
            bool swapped = true;
            // Bubble sort by rate from high to low, moving order in step with rates. Only strictly
            // lower rates are swapped, so equal rates keep their row order and a tie at twelfth
            // place goes to the earlier row.
            while (swapped)
            {
                swapped = false;
                for (int j = 0; j < (rates.Count - 1); j++)
                {
                    if (rates[j] < rates[j + 1])
                    {
                        swapped = true;
                        temp = rates[j];
                        rates[j] = rates[j + 1];
                        rates[j + 1] = temp;
                        temp = order[j];
                        order[j] = order[j + 1];
                        order[j + 1] = temp;
                    }
                }
            }
            // Keeps the 12 best, then sorts their indices so the chosen rows come out in build
            // order, not by rate. For rates 80, 95, 60 the ranking gives order 1, 0, 2; if only
            // the first two were kept, sorting gives 0, 1.
            if (order.Count > 12)
                order.RemoveRange(12, order.Count - 12);
            order.Sort();
            DataRow newRow;
            UInt16 index;
            foreach (int rowIndex in order)
            {
                index = (UInt16)rowIndex;
                newRow = bestTable.NewRow();
                newRow[0] = dates.Rows[index][0];
                newRow[1] = dates.Rows[index][1];
                newRow[2] = dates.Rows[index][2];
                newRow[3] = dates.Rows[index][3];
                newRow[4] = dates.Rows[index][4];
                newRow[5] = dates.Rows[index][5];
                bestTable.Rows.Add(newRow);
                if (bestTable.Rows.Count == 12)
                    break;
            }
            dates.Clear();
            // dates is a ref parameter, so assigning the copy replaces the caller's table object,
            // not just its rows.
            dates = bestTable.Copy();
        }
        /// <summary>
        /// Must run before the fill and lookup methods. It creates DatesTable and TimesTable with
        /// the columns they index by position, reads the request, loads settings and calls
        /// MakeMuhurtaArray. It returns DaySpan, the number of days between the first and last
        /// MuhurtaArray entries.
        /// </summary>
        public int InitializeMuhurtaInputVariables(String input)
        {
            DatesTable = new DataTable();
            DatesTable.Columns.AddRange(new DataColumn[] 
                {
                    new DataColumn("Date",typeof(String)), new DataColumn("Day",typeof(String)), 
                    new DataColumn("Start Time",typeof(String)), new DataColumn("End Time",typeof(String)),
                    new DataColumn("Star Rate",typeof(String)), new DataColumn("Status", typeof(Byte))
                });

            TimesTable = new DataTable();
            TimesTable.Columns.AddRange(new DataColumn[] { 
                    new DataColumn("Start Time",typeof(String)), new DataColumn("End Time",typeof(String)), 
                    new DataColumn("Star Rate",typeof(String)), new DataColumn("Lagna",typeof(String)),
                    new DataColumn("Status", typeof(Byte)) });

            // The text before the first '#' must parse as an integer. The value is not kept, but a
            // non-numeric prefix throws here, and an input without '#' makes Substring throw on a
            // length of -1.
            Convert.ToInt32(input.Substring(0, input.IndexOf("#")));

            input = input.Substring(input.IndexOf("#") + 1);
            GlobalFunction.Lmt = 12964d;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // Sixteen comma-separated fields in fixed order: category, subcategory, lat, long,
            // zone, TCor, from date, to date, the from and to time indices, then Rasi, Nak and Sex
            // for two persons. Fewer fields throw IndexOutOfRangeException.
            string[] fields = input.Split(',');
            Input.MuCategory = Convert.ToByte(fields[0]);
            Input.MuSubCategory = Convert.ToByte(fields[1]);
            Input.lat.StrToLatLongType(fields[2]);
            Input.longi.StrToLatLongType(fields[3]);
            Input.zone.StrToLatLongType(fields[4]);
            Input.TCor = Convert.ToDouble(fields[5]);
            Input.FromDt.StrToDtType(fields[6]);
            Input.ToDt.StrToDtType(fields[7]);

            // Fields 8 and 9 are indices into StartTimeLabels and EndTimeLabels, and Input
            // receives the label at that index.
            Input.FromTime = StartTimeLabels[Convert.ToInt32(fields[8])];
            Input.ToTime = EndTimeLabels[Convert.ToInt32(fields[9])];
            Input.BirthRasi1 = Convert.ToSByte(fields[10]);
            Input.BirthNak1 = Convert.ToSByte(fields[11]);
            Input.Sex1 = Convert.ToByte(fields[12]);
            Input.BirthRasi2 = Convert.ToSByte(fields[13]);
            Input.BirthNak2 = Convert.ToSByte(fields[14]);
            Input.Sex2 = Convert.ToByte(fields[15]);
            // The binary file object is created once and reused by later calls, but its header is
            // read again on every call.
            if (TransitFile == null)
                TransitFile = new AccessingBinaryFile();
            TransitFile.ReadFileHeader();
            ReadRuleSettings(Input.MuCategory, Input.MuSubCategory);
            MakeMuhurtaArray();
            // Adding 0.5 before the int cast rounds to the nearest day: first 100.2 and last 130.9
            // give 30.7 + 0.5 = 31.2, so 31.
            DaySpan = (int)(MuhurtaArray[MuhurtaArray.Count - 1].MuDayNum - MuhurtaArray[0].MuDayNum + 0.5);
            return DaySpan;

        }
        /// <summary>
        /// Only flag 3 takes the minor-flag path; every other value goes to ListWeekdayBlocks.
        /// </summary>
        public DataTable CallFillDates(byte pSelFlag)
        {
            if (pSelFlag == 3)
                FillDatesWithMinorFlags(pSelFlag, ref DatesTable);
            else
                ListWeekdayBlocks(pSelFlag, ref DatesTable);
            // DatesTable is passed by ref, so a filler that reassigns its parameter replaces this
            // field. The table returned is whichever one the field holds afterwards.
            return DatesTable;
        }

        public DataTable CallFillDatesForPanch(byte pSelFlag)
        {
            // Same ref handling as CallFillDates: with selFlag 1 the filler replaces DatesTable
            // with its sorted copy.
            FillDatesForPanch(pSelFlag, ref DatesTable);
            return DatesTable;
        }
        /// <summary>
        /// Groups entries by Vaar as FillBest12DateTime does. selFlag 0 writes a row for every day:
        /// a day with no accepted entry gets Status 1 and its whole run as the span. selFlag 1
        /// writes only days with an accepted entry and reorders them. Any other value writes only
        /// those days, unsorted.
        /// </summary>
        void FillDatesForPanch(byte selFlag, ref DataTable dates)
        {
            string dateStr;
            byte vaar = 0;
            int points = 0, maxMarks = 0;
            DtType date = new DtType();
            TmType time = new TmType();
            List<int> rates = new List<int>();
            List<int> order = new List<int>();
            DataRow row;
            dates.Clear();
            DataTable sorted = dates.Clone();
            date.NumToDateType(MuhurtaArray[1].MuDayNum);
            dateStr = date.DateToStr();
            vaar = MuhurtaArray[1].Vaar;
            points = MuhurtaArray[1].Points;
            maxMarks = TotMaxMarks[1];
            byte status = 1, started = 0;
            double fromNum = MuhurtaArray[0].MuDayNum;
            double toNum = 0;

            for (UInt16 i = 1; i < MuhurtaArray.Count; i++)
            {
                if (vaar == MuhurtaArray[i].Vaar)
                {
                    if (MuhurtaArray[i].FlagReject < 1)
                    {
                        status = 0;
                        if (started == 0)
                        {
                            fromNum = MuhurtaArray[i - 1].MuDayNum;
                            started = 1;
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                        toNum = MuhurtaArray[i].MuDayNum;
                        if (points < MuhurtaArray[i].Points)
                        {
                            points = MuhurtaArray[i].Points;
                            maxMarks = TotMaxMarks[i];
                        }
                    }
                    else if (status != 0)
                    {
                        toNum = MuhurtaArray[i].MuDayNum;
                    }
                }
                else
                {
                    // With selFlag 0 rejected days are written too, so Status tells them apart: 0
                    // means the day has an accepted span, 1 means it has none.
                    if (status == 0 || selFlag == 0)
                    {
                        row = dates.NewRow();
                        row[0] = dateStr;
                        row[1] = vaar;
                        time.NumToTimeType(fromNum);
                        if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                            time.Hour += 24;
                        row[2] = time.TimeToStr();
                        time.NumToTimeType(toNum);
                        if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                            time.Hour += 24;
                        row[3] = time.TimeToStr();
                        if (maxMarks != 0)
                        {
                            row[4] = (points * 100 / maxMarks).ToString();
                            rates.Add(points * 100 / maxMarks);
                        }
                        else
                        {
                            row[4] = "---";
                            rates.Add(0);
                        }
                        row[5] = status;
                        dates.Rows.Add(row);
                    }
                    started = 0;
                    date.NumToDateType(MuhurtaArray[i].MuDayNum);
                    fromNum = MuhurtaArray[i - 1].MuDayNum;
                    toNum = MuhurtaArray[i].MuDayNum;
                    dateStr = date.DateToStr();
                    vaar = MuhurtaArray[i].Vaar;
                    points = MuhurtaArray[i].Points;
                    maxMarks = TotMaxMarks[i];
                    status = 1;
                    i--;
                }
            }
            if (status == 0 || selFlag == 0)
            {
                row = dates.NewRow();
                row[0] = dateStr;
                row[1] = vaar;
                time.NumToTimeType(fromNum);
                if (fromNum - Astro.SunRise(fromNum + 0.0001) > 0.5 && time.Hour < 12)
                    time.Hour += 24;
                row[2] = time.TimeToStr();
                time.NumToTimeType(toNum);
                if (toNum - Astro.SunRise(toNum - 0.0001) > 0.5 && time.Hour < 12)
                    time.Hour += 24;
                row[3] = time.TimeToStr();
                if (maxMarks != 0)
                {
                    row[4] = (points * 100 / maxMarks).ToString();
                    rates.Add(points * 100 / maxMarks);
                }
                else
                {
                    row[4] = "---";
                    rates.Add(0);
                }
                row[5] = status;
                dates.Rows.Add(row);
            }
            // Rows are first copied into sorted from high rate to low, using the same stable
            // bubble sort as FillBest12DateTime but with no limit on the count.
            if (selFlag == 1)
            {
                rates.TrimExcess();
                for (int k = 0; k < rates.Count; k++)
                {
                    order.Add(k);
                }
                order.TrimExcess();
                bool swapped = true;
                while (swapped == true)
                {
                    swapped = false;
                    for (int j = 0; j < rates.Count - 1; j++)
                    {
                        if (rates[j] < rates[j + 1])
                        {
                            swapped = true;
                            int temp = rates[j];
                            rates[j] = rates[j + 1];
                            rates[j + 1] = temp;
                            temp = order[j];
                            order[j] = order[j + 1];
                            order[j + 1] = temp;
                        }
                    }
                }

                foreach (int rowIndex in order)
                {
                    UInt16 index = (UInt16)rowIndex;
                    DataRow newRow = sorted.NewRow();
                    newRow[0] = dates.Rows[index][0];
                    newRow[1] = dates.Rows[index][1];
                    newRow[2] = dates.Rows[index][2];
                    newRow[3] = dates.Rows[index][3];
                    newRow[4] = dates.Rows[index][4];
                    newRow[5] = dates.Rows[index][5];
                    sorted.Rows.Add(newRow);
                }

                // A second stable bubble sort then orders rows by date, parsed as day/month/year
                // from the Date text. Because it is stable, the rate order survives only among
                // rows that share a date; otherwise the result is in date order.
                DateTime firstDate = new DateTime();
                DateTime secondDate = new DateTime();
                swapped = true;
                while (swapped == true)
                {
                    swapped = false;
                    for (int j = 0; j < sorted.Rows.Count - 1; j++)
                    {
                        string[] firstParts = sorted.Rows[j]["Date"].ToString().Split('/');
                        firstDate = new DateTime(Convert.ToInt32(firstParts[2]), Convert.ToInt32(firstParts[1]), Convert.ToInt32(firstParts[0]));
                        string[] secondParts = sorted.Rows[j + 1]["Date"].ToString().Split('/');
                        secondDate = new DateTime(Convert.ToInt32(secondParts[2]), Convert.ToInt32(secondParts[1]), Convert.ToInt32(secondParts[0]));
                        if (secondDate.CompareTo(firstDate) < 0)
                        {
                            swapped = true;
                            // Row j's values are captured before it is overwritten and then
                            // written into row j+1, swapping the two rows' contents in place.
                            object[] items = sorted.Rows[j].ItemArray;
                            sorted.Rows[j][0] = sorted.Rows[j + 1].ItemArray[0];
                            sorted.Rows[j][1] = sorted.Rows[j + 1].ItemArray[1];
                            sorted.Rows[j][2] = sorted.Rows[j + 1].ItemArray[2];
                            sorted.Rows[j][3] = sorted.Rows[j + 1].ItemArray[3];
                            sorted.Rows[j][4] = sorted.Rows[j + 1].ItemArray[4];
                            sorted.Rows[j][5] = sorted.Rows[j + 1].ItemArray[5];

                            sorted.Rows[j + 1][0] = items[0];
                            sorted.Rows[j + 1][1] = items[1];
                            sorted.Rows[j + 1][2] = items[2];
                            sorted.Rows[j + 1][3] = items[3];
                            sorted.Rows[j + 1][4] = items[4];
                            sorted.Rows[j + 1][5] = items[5];
                        }
                    }
                }
            }
            // Only the sorted path replaces the caller's table. For every other selFlag, dates
            // keeps its rows in build order.
            if (selFlag == 1)
            {
                dates.Clear();
                dates = sorted.Copy();
            }
        }

        /// <summary>
        /// Fills TimesTable with the time spans of the date in DatesTable row pDateCntr, merging
        /// neighbouring spans that share Lagna and Status. pMyFlagRej is sized to Alf.Count and
        /// gets one FlagReject per table row in its first entries. pDetailRecordNo gets, for each
        /// row, the Alf index of its first span. Any exception is swallowed: the table keeps the
        /// rows added so far and pDetailRecordNo stays null.
        /// </summary>
        public DataTable CallFillTime(int pDateCntr,out byte[] pMyFlagRej, out int[] pDetailRecordNo)
        {
            pMyFlagRej = null;
            pDetailRecordNo = null;
            try
            {
                string dateStr = DatesTable.Rows[pDateCntr][0].ToString();
                string[] dateParts = dateStr.Split('/');
                // The date is read as day/month/year, and noon of that date is set before
                // DesiredDateDetail runs. Alf is read from then on.
                DateTime date = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateStr.Split('/')[0]));
                SetDesiredDate = date.AddHours(12);
                DesiredDateDetail();
                Alf.TrimExcess();
                int colIndex = 0;
                int maxRate = -1000;
                List<int> list = new List<int>();
                TimesTable.Rows.Clear();
                double fromTime, prevTime;
                int rate;
                int flagCount = 0;
                pMyFlagRej = new byte[Alf.Count];
                string muFrom = MuFromTime;
                string muTo = MuToTime;
                double dayNum = 0;
                string prefix = string.Empty;
                UInt16 i = 0;
                while (i < Alf.Count)
                {
                    dayNum = Alf[i].DayNum;
                    // For the from bound, a leading SR or SS means sunrise or sunset of the
                    // entry's day in hours. Any text after those two letters is an integer offset
                    // added to it, so "SR2" is two hours after sunrise and "SS-1" one hour before
                    // sunset. Any other value falls back to plain sunrise, and text shorter than
                    // two characters makes Substring throw.
                    prefix = muFrom.Substring(0, 2).ToUpper();
                    if (prefix == "SR" || prefix == "SS")
                    {
                        if (prefix == "SR")
                            MuFt = TimeToHours(TimeStr(Astro.SunRise(DayStart(dayNum) + 0.5)));
                        else if (prefix == "SS")
                            MuFt = TimeToHours(TimeStr(Astro.SunSet(DayStart(dayNum) + 0.5)));
                        if (muFrom.Length > 2)
                            MuFt += Convert.ToInt16(muFrom.Substring(2).Trim());
                    }
                    else
                    {
                        MuFt = TimeToHours(TimeStr(Astro.SunRise(DayStart(dayNum) + 0.5)));
                    }

                    // The to bound works the same way, except that SR and the fallback take the
                    // sunrise probed 1.6 days after DayStart and add 24. That places the next
                    // morning's sunrise after midnight on the same hour scale, while SS stays on
                    // the current day.
                    prefix = muTo.Substring(0, 2).ToUpper();
                    if (prefix == "SS" || prefix == "SR")
                    {
                        if (prefix == "SR")
                            MuTt = TimeToHours(TimeStr(Astro.SunRise(DayStart(dayNum) + 1.6))) + 24;
                        else if (prefix == "SS")
                            MuTt = TimeToHours(TimeStr(Astro.SunSet(DayStart(dayNum) + 0.5)));
                        if (muTo.Length > 2)
                            MuTt += Convert.ToInt16(muTo.Substring(2).Trim());
                    }
                    else
                    {
                        MuTt = TimeToHours(TimeStr(Astro.SunRise(DayStart(dayNum) + 1.6))) + 24;
                    }


                    // Each span runs from one entry's ToTime to the next entry's ToTime and takes
                    // its points, Lagna and flags from the later entry. The last entry only serves
                    // as a start, so the loop ends when no next entry exists.
                    fromTime = Alf[i].ToTime;
                    prevTime = Alf[i].ToTime; 
                    i++;
                    if (i >= Alf.Count)
                    {
                        break;
                    }
                    // && binds before ||, so a span is kept if its end lies strictly inside
                    // MuFt..MuTt, or if either bound falls strictly inside the span. ToTime values
                    // are compared to the bounds directly, so they share the hour scale.
                    // Zero-length spans are skipped just below.
                    if (Alf[i].ToTime > MuFt && Alf[i].ToTime < MuTt || ((MuFt > prevTime && MuFt < Alf[i].ToTime) || (MuTt > prevTime && MuTt < Alf[i].ToTime)))
                    {
                        if (Alf[i].ToTime != fromTime)
                        {
                            DataRow row = TimesTable.NewRow();
                            int col = 0;
                            row[col++] = MyDegStr(fromTime);
                            row[col++] = MyDegStr(Alf[i].ToTime);
                            // Integer percent, for example 45 points of 60 gives 75. A zero
                            // AlfTotMaxMarks[i] throws DivideByZeroException here, and the outer
                            // catch ends the fill.
                            rate = Alf[i].Points * 100 / AlfTotMaxMarks[i];
                            if (rate > maxRate)
                            {
                                maxRate = rate;
                            }
                            row[col++] = rate;
                            row[col++] = Alf[i].Lagna;
                            row[col++] = Alf[i].MuArr.FlagReject;

                            if (TimesTable.Rows.Count == 0)
                            {
                                TimesTable.Rows.Add(row);
                                list.Add(i);
                                pMyFlagRej[flagCount] = Alf[i].MuArr.FlagReject;
                                flagCount++;
                            }
                            else
                            {
                                // Merge check against the last row: column 2 keeps the higher
                                // rate, while columns 3 (Lagna) and 4 (Status) must match. Rate
                                // and Lagna are stored as text, so both sides are converted back
                                // to int. For example, 10:00-10:30 at 60 followed by 10:30-10:45
                                // at 70 with the same Lagna and flag becomes 10:00-10:45 at 70.
                                DataRow lastRow = TimesTable.Rows[TimesTable.Rows.Count - 1];
                                colIndex = 2;
                                for (; colIndex < lastRow.ItemArray.Length; colIndex++)
                                {
                                    if (colIndex == 2)
                                    {
                                        rate = Convert.ToInt32(lastRow[colIndex]);
                                        if (Convert.ToInt32(row[colIndex]) > Convert.ToInt32(lastRow[colIndex]))
                                        {
                                            rate = Convert.ToInt32(row[colIndex]);
                                        }
                                    }
                                    else if (Convert.ToInt32(lastRow[colIndex]) != Convert.ToInt32(row[colIndex]))
                                    {
                                        break;
                                    }
                                }
                                // A break left colIndex short of the column count, so the span
                                // starts a new row. list and pMyFlagRej advance only here and for
                                // the first row, keeping them one-to-one with TimesTable rows.
                                if (colIndex != lastRow.ItemArray.Length)
                                {
                                    TimesTable.Rows.Add(row);
                                    list.Add(i);
                                    pMyFlagRej[flagCount] = Alf[i].MuArr.FlagReject;
                                    flagCount++;
                                }
                                else
                                {
                                    lastRow.BeginEdit();
                                    lastRow["End Time"] = row["End Time"];
                                    lastRow["Star Rate"] = rate;
                                    lastRow.EndEdit();
                                }
                            }
                        }
                    }
                }
                pDetailRecordNo = null;
                pDetailRecordNo = new int[list.Count];
                list.CopyTo(pDetailRecordNo, 0);
                list.Clear();
                list = null;
            }
            catch (Exception)
            {
            }
            return TimesTable;
        }


        /// <summary>
        /// Maps a selection back to an index. ScFlag 2 gives the MuhurtaArray entry found by binary
        /// search around the chosen date's sunrise, and ScFlag 7 gives the Alf entry whose ToTime
        /// matches the chosen row's start time. Any other ScFlag, no match or an exception returns
        /// the index found so far, which starts at 0.
        /// </summary>
        public int SetRecForMuArr(byte ScFlag, int pDateCntr, int pTimeCntr)
        {
            TmType selTime = new TmType(), alfTime = new TmType();
            selTime.Hour = 12;
            selTime.Minute = selTime.Second = 0;

            DtType date = new DtType();

            int index = 0;
            try
            {
                date.StrToDtType(DatesTable.Rows[pDateCntr][0].ToString());
                // Sunrise is taken for noon of the chosen date and nudged 0.0001 later.
                double sunRise = Astro.SunRise(Astro.Days(date, selTime)) + 0.0001;
                if (ScFlag == 2)
                {
                    double high = MuhurtaArray.Count - 1;
                    double low = 0;
                    double mid = 0;
                    // The halving assumes MuDayNum is ascending. Math.Round rounds halves to even,
                    // so low 0 and high 9 probe 4, then low 4 and high 9 probe 6. The loop stops
                    // on an exact hit or when low and high are adjacent. With two or fewer entries
                    // it never runs, and the result is 0 or 1.
                    while (low + 1 < high)
                    {
                        mid = Math.Round((high + low) / 2, 0);
                        if (sunRise == MuhurtaArray[Convert.ToInt32(mid)].MuDayNum)
                        {
                            break;
                        }
                        else if (sunRise > MuhurtaArray[Convert.ToInt32(mid)].MuDayNum)
                        {
                            low = mid;
                        }
                        else
                        {
                            high = mid;
                        }
                    }
                    // mid is the last index probed. If that entry lies before sunrise, the next
                    // one is taken instead.
                    index = Convert.ToInt32(mid);
                    if (sunRise > MuhurtaArray[index].MuDayNum)
                    {
                        index += 1;
                    }
                }
                else if (ScFlag == 7)
                {
                    // The row's Start Time text is parsed back into a time and compared to each
                    // Alf ToTime.
                    selTime.StrToTmType(TimesTable.Rows[pTimeCntr][0].ToString());
                    for (int k = 0; k < Alf.Count; k++)
                    {
                        alfTime.NumToTmType(Alf[k].ToTime);
                        // With OptCalculationMode on, the match must include seconds. Otherwise
                        // hour and minute suffice, and if the next entry matches the same minute
                        // the later one is taken: ToTimes 10:15:10 and 10:15:40 against 10:15 give
                        // the second.
                        if (GlobalFunction.OptCalculationMode == true)
                        {
                            if (selTime.Hour == alfTime.Hour && selTime.Minute == alfTime.Minute && selTime.Second == alfTime.Second)
                            {
                                index = k;
                                break;
                            }
                        }
                        else if (selTime.Hour == alfTime.Hour && selTime.Minute == alfTime.Minute)
                        {
                            index = k;
                            if (k >= Alf.Count - 1)
                            {
                                break;
                            }
                            alfTime.NumToTmType(Alf[k + 1].ToTime);
                            if (selTime.Hour == alfTime.Hour && selTime.Minute == alfTime.Minute)
                            {
                                index = k + 1;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            { }
            return index;
        }

        /// <summary>
        /// Returns the Rasi values of the Alf entry that holds the chosen time row, each shifted up
        /// by one, with slot 0 replaced by Lagna + 1. lCounter gets the Alf index used.
        /// </summary>
        public void ShowTimesKundli(int pDateCntr, int pTimeCntr,out byte[] lRasi, out int lCounter)
        {
            byte[] rasi = new byte[13];
            try
            {
                if (TimesTable.Rows.Count > 0)
                {
                    LagnaSpanIndex = SetRecForMuArr(7, pDateCntr, pTimeCntr);
                }
                else
                    LagnaSpanIndex = -1;
                // A row starts at the ToTime of entry k, so the span itself is entry k+1, matching
                // how CallFillTime pairs spans. With an empty TimesTable this gives 0, which the
                // clamp raises to 1. The result always stays between 1 and Alf.Count - 1.
                LagnaSpanIndex++;
                if (LagnaSpanIndex >= Alf.Count)
                    LagnaSpanIndex = Alf.Count - 1;
                else if (LagnaSpanIndex <= 0)
                    LagnaSpanIndex = 1;
                // rasi has 13 slots. A Rasi array longer than that, or an empty Alf, throws inside
                // the try, leaving the slots written so far and zeros in the rest.
                for (int i = 0; i < Alf[LagnaSpanIndex].MuArr.Rasi.Length; i++)
                    rasi[i] = (byte)(Alf[LagnaSpanIndex].MuArr.Rasi[i] + 1);
                rasi[0] = (byte)(Alf[LagnaSpanIndex].Lagna + 1);
            }
            catch (Exception)
            { }
            // Both outputs are assigned after the try, so they are set even when it fails.
            lRasi = rasi; lCounter = LagnaSpanIndex;
        }
    }
}
